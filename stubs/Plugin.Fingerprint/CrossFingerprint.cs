// Stand-in for the Plugin.Fingerprint package (not served): this machine has no fingerprint sensor,
// so it is never available and never authenticates.
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint.Abstractions
{
    public interface IFingerprint
    {
        Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false);

        Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig);
    }

    public class AuthenticationRequestConfiguration
    {
        /// <summary>
        /// This stub drops the title and reason; the library's class keeps them as its Title and
        /// Reason properties, which the prompt shows.
        /// </summary>
        public AuthenticationRequestConfiguration(string title, string reason) { }
    }

    public class FingerprintAuthenticationResult
    {
        public bool Authenticated { get; set; }
    }
}

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static IFingerprint Current { get; } = new NoSensor();

        private sealed class NoSensor : IFingerprint
        {
            public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false) => Task.FromResult(false);

            public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig) =>
                Task.FromResult(new FingerprintAuthenticationResult { Authenticated = false });
        }
    }
}
