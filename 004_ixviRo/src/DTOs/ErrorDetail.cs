/*
 * One error entry with code, message, param and location fields.
 */
namespace ixviRo.DTOs
{
    public struct ErrorDetail
    {
        public int code;
        public string message;
        public string param;
        public string location;
    }
}
