using System.Threading.Tasks;

namespace Core
{
    /// <summary>
    /// One recovery at a time: each step keeps what the next one needs.
    /// </summary>
    public interface IRecoveryPasswordService
    {
        Task<(bool success, string reason)> GetRecoveryInformationByEmailAsync(string email);

        Task<(bool success, string reason)> GetRecoveryInformationByPhoneAsync(string phoneNumber);

        Task<(bool success, string reason)> ResolveChallengeAsync(byte[] recoveryKey);

        Task<(UserQuestionsWrapper wrapper, bool success, string reason)> GetQuestionsAsync();

        Task<(string userId, bool success, string reason)> ChangePasswordAsync(string answerToQuestionOne, string answerToQuestionTwo, string password);
    }
}
