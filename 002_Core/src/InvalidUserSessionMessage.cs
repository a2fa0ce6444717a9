/*
 * Declares message types whose Message constants hold each class's own name, as string keys for
 * user-session events.
 */
namespace Core
{
    public class InvalidUserSessionMessage
    {
        /// <summary>
        /// Each read of Instance builds a new object rather than returning a shared one.
        /// </summary>
        public static InvalidUserSessionMessage Instance => new InvalidUserSessionMessage();
        public const string Message = nameof(InvalidUserSessionMessage);
    }

    public class UserAuthenticatedMessage
    {
        public const string Message = nameof(UserAuthenticatedMessage);
    }

    public class UserLogoutMessage
    {
        public const string Message = nameof(UserLogoutMessage);
    }

    public class UserFirstAuthenticationMessage
    {
        public const string Message = nameof(UserFirstAuthenticationMessage);
    }
}
