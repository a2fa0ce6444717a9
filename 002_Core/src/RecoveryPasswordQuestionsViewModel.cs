/*
 * Backs the password-recovery step where the user answers two security questions. InitializeAsync
 * fills the two question texts from the navigation data, and the bound answer properties collect
 * the user's input. ContinueCommand checks that both answers are filled in, shows a dialog for the
 * first missing one, and otherwise navigates to SettingPasswordViewModel carrying only the two
 * answers.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class RecoveryPasswordQuestionsViewModel : BaseViewModel
    {
        private string _questionOne;
        private string _questionTwo;
        private string _answerOne;
        private string _answerTwo;

        private readonly IDialogService _dialogService;

        public ICommand ContinueCommand { get; }
        public string QuestionOne
        {
            get
            {
                return _questionOne;
            }

            set
            {
                SetProperty(ref _questionOne, value);
            }
        }
        public string QuestionTwo
        {
            get
            {
                return _questionTwo;
            }

            set
            {
                SetProperty(ref _questionTwo, value);
            }
        }

        public string AnswerOne
        {
            get
            {
                return _answerOne;
            }

            set
            {
                SetProperty(ref _answerOne, value);
            }
        }
        public string AnswerTwo
        {
            get
            {
                return _answerTwo;
            }

            set
            {
                SetProperty(ref _answerTwo, value);
            }
        }

        public RecoveryPasswordQuestionsViewModel(INavigationService navigationService, IDialogService dialogService) : base(navigationService)
        {
            // The async lambda lets the command run the awaitable validation and navigation.
            ContinueCommand = new Command(async () => await ExecuteContinueCommandAsync());
            _dialogService = dialogService;
        }

        public override Task InitializeAsync(object navigationData)
        {
            // The questions are set only when the data is a UserQuestionsWrapper; with any other
            // data they keep their previous values, initially null.
            if (navigationData is UserQuestionsWrapper questionsWrapper)
            {
                QuestionOne = questionsWrapper.QuestionOne;
                QuestionTwo = questionsWrapper.QuestionTwo;
            }

            // The base initialization runs whatever navigationData was passed.
            return base.InitializeAsync(navigationData);
        }

        async Task ExecuteContinueCommandAsync()
        {
            // AnswerOne is checked first, so when both are blank only its message appears;
            // whitespace-only input counts as missing.
            if (string.IsNullOrWhiteSpace(AnswerOne))
            {
                await _dialogService.DisplayAsync(Resource.SecurityQuestionAnswerOneRequired, Resource.Ok);
                return;
            }
            else if (string.IsNullOrWhiteSpace(AnswerTwo))
            {
                await _dialogService.DisplayAsync(Resource.SecurityQuestionAnswerTwoRequired, Resource.Ok);
                return;
            }

            // The answers go forward exactly as typed, untrimmed; the question texts are not
            // passed on.
            await _navigationService.NavigateToAsync<SettingPasswordViewModel>(new UserAnswersAndPasswordWrapper(AnswerOne, AnswerTwo));
        }
    }
}
