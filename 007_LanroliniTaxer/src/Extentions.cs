// The controllers and workers import "Extentions"; the extension methods they call (FilterIn, ForEach)
// live in Lanrolin.Core's class Extentions, so the namespace itself holds nothing.
namespace Extentions
{
}
