/*
 * Decides whether an access token is still usable by decoding it with JWT.NET and comparing its
 * exp claim with the current time. Any exception during decoding turns into false, and
 * AuthorizationService treats false as the cue to refresh the token.
 */
using System;
using JWT;
using JWT.Algorithms;
using JWT.Serializers;

namespace Core
{
    public class JwtService : IJwtService
    {
        private IJsonSerializer _serializer = new JsonNetSerializer();
        private IDateTimeProvider _provider = new UtcDateTimeProvider();
        private IBase64UrlEncoder _urlEncoder = new JwtBase64UrlEncoder();
        private IJwtAlgorithm _algorithm = new HMACSHA256Algorithm();

        /// <inheritdoc />
        public bool IsValid(string accessToken)
        {
            try
            {
                // A new validator and decoder are built on each call from the shared serializer,
                // clock, encoder and HMAC-SHA256 algorithm.
                IJwtValidator validator = new JwtValidator(_serializer, _provider);
                IJwtDecoder decoder = new JwtDecoder(_serializer, validator, _urlEncoder, _algorithm);
                var token = decoder.DecodeToObject<JwtToken>(accessToken);
                // exp is read as Unix seconds; for example, exp = 3600 means one hour after the
                // epoch. The instant is converted to local time and compared with
                // DateTimeOffset.Now, so both sides describe the same moment.
                DateTimeOffset dateTimeOffset = DateTimeOffset.FromUnixTimeSeconds(token.exp);
                var decoded = (DateTimeOffset)dateTimeOffset.LocalDateTime;
                return decoded > DateTimeOffset.Now;
            }
            catch
            {
                return false;
            }
        }

        private class JwtToken
        {
            public long exp { get; set; }
        }
    }
}
