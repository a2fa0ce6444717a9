/*
 * Checks an e-mail string synchronously, returning a plain bool.
 */
namespace Core
{
    public interface IValidationService
    {
        bool EmailValid(string email);
    }
}
