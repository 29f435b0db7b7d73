/*
 * Mutable value type grouping user, application and company fields with a nullable token
 * expiration; being a struct, each assignment copies every field.
 */
namespace  Lanrolin.iTaxer.DTO
{
    public struct AppUser
    {
        public string UserId { get; set; }
        public string UserName { get; set; }

        public DateTime? TokenExpiration { get; set; }
        public string ApplicationName { get; set; }

        public string CompanyName { get; set; }
        public string CompanyVatNumber { get; set; }
        public int ApplicationPort { get; set; }
        public string AuthUrl { get; set; }
    }
}
