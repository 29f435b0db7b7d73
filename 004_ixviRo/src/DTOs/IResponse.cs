/*
 * Success shape: IsValid tells ResponseReader whether to return the deserialized reply.
 */
namespace ixviRo.DTOs
{
    public interface IResponse
    {
        bool IsValid { get; }
    }
}
