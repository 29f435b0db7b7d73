// The DTO files import this namespace; it holds no types of its own.
namespace ixviRo.Helpers
{
}
