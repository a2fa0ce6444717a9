/*
 * Immutable pair of security questions, built by RecoveryPasswordService.GetQuestionsAsync from
 * the two parts of the server reply.
 */
namespace Core
{
    public class UserQuestionsWrapper
    {
        public UserQuestionsWrapper(string questionOne, string questionTwo)
        {
            QuestionOne = questionOne;
            QuestionTwo = questionTwo;
        }

        public string QuestionOne { get; }

        public string QuestionTwo { get; }
    }
}
