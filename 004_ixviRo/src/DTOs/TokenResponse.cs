/*
 * Raw token reply. ToToken turns the second counts into absolute local times, so expires_in 3600
 * gives an expiry one hour after the call.
 */
using System;

namespace ixviRo.DTOs
{
    internal struct TokenResponse
    {
        public string token_type;
        public string access_token;
        public string scope;
        public int expires_in;
        public int consented_on;
        public string refresh_token;
        public int refresh_token_expires_in;

        public Token ToToken()
            => new Token( this.access_token, DateTime.Now.AddSeconds( this.expires_in ), this.refresh_token, DateTime.Now.AddSeconds( this.refresh_token_expires_in ) );
    }
}
