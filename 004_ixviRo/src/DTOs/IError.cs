/*
 * Common error shape: a message and a numeric code that ResponseReader reads.
 */
namespace ixviRo.DTOs
{
    public interface IError
    {
        string ErrorMessage { get; }
        int ErrorCode { get; }
    }
}
