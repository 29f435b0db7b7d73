/*
 * Holds an access token and a refresh token with their absolute expiry times, as produced by
 * TokenResponse.ToToken. The parameterless constructor lets the properties be set one by one.
 */
using System;

namespace ixviRo
{
    public class Token
    {
        public string AccessToken { get; set; }
        public DateTime ExpiresOn { get; set; }
        public string RefreshToken { get; set; }
        public DateTime RefreshExpiresOn { get; set; }

        public Token() { }
        public Token(string access_token, DateTime expires_on, string refresh_token, DateTime refresh_expires_on)
        {
            this.AccessToken = access_token;
            this.ExpiresOn = expires_on;
            this.RefreshToken = refresh_token;
            this.RefreshExpiresOn = refresh_expires_on;
        }
    }
}
