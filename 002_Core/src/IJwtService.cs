/*
 * Answers, as a bool, whether one access token is valid.
 */
namespace Core
{
    public interface IJwtService
    {
        bool IsValid(string accessToken);
    }
}
