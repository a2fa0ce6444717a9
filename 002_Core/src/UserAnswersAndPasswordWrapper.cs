/*
 * Holds two security answers, fixed at construction, and a settable password that can be filled in
 * later.
 */
namespace Core
{
    public class UserAnswersAndPasswordWrapper
    {
        public UserAnswersAndPasswordWrapper(string answerOne, string answerTwo)
        {
            AnswerOne = answerOne;
            AnswerTwo = answerTwo;
        }

        public string AnswerOne { get; }

        public string AnswerTwo { get; }

        public string Password { get; set; }
    }
}
