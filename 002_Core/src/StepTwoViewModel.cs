/*
 * Runs the second step of an activation flow, where the user picks two different security
 * questions from a fixed list and types an answer to each. InitializeAsync builds the question
 * list and keeps the ActivationWrapper passed in as navigation data. The two question commands
 * open a picker through the dialog service. The next-step command checks the four fields in order,
 * writes them into that same wrapper and navigates to StepThreeViewModel with it. InitializeAsync
 * must run before either question command, since both read the list it creates.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class StepTwoViewModel : BaseViewModel
    {
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Null until InitializeAsync fills it; the question pickers filter this array.
        /// </summary>
        private string[] _questions;

        public ICommand NextStepCommand { get; }
        public ICommand QuestionOneCommand;
        public ICommand QuestionTwoCommand;

        /// <summary>
        /// Shared state carried between steps; it is set only when the navigation data is an
        /// ActivationWrapper, otherwise it stays null.
        /// </summary>
        private ActivationWrapper _activation;

        private string _country;
        private string _questionOne;
        private string _answerQuestionOne;
        private string _questionTwo;
        private string _answerQuestionTwo;

        /// <summary>
        /// Validation messages; ExecuteNextStepCommandAsync leaves at most one of them non-null
        /// after each run.
        /// </summary>
        private string _errorQuestionOne;
        private string _errorAnswerQuestionOne;
        private string _errorQuestionTwo;
        private string _errorAnswerQuestionTwo;

        public string Country
        {
            get => _country;
            set
            {
                base.SetProperty(ref _country, value);
            }
        }

        public string QuestionOne
        {
            get => _questionOne;
            set
            {
                base.SetProperty(ref _questionOne, value);
            }
        }

        public string AnswerQuestionOne
        {
            get => _answerQuestionOne;
            set
            {
                base.SetProperty(ref _answerQuestionOne, value);
            }
        }

        public string QuestionTwo
        {
            get => _questionTwo;
            set
            {
                base.SetProperty(ref _questionTwo, value);
            }
        }

        public string AnswerQuestionTwo
        {
            get => _answerQuestionTwo;
            set
            {
                base.SetProperty(ref _answerQuestionTwo, value);
            }
        }

        public string ErrorQuestionOne
        {
            get => _errorQuestionOne;
            set
            {
                base.SetProperty(ref _errorQuestionOne, value);
            }
        }

        public string ErrorAnswerQuestionOne
        {
            get => _errorAnswerQuestionOne;
            set
            {
                base.SetProperty(ref _errorAnswerQuestionOne, value);
            }
        }

        public string ErrorQuestionTwo
        {
            get => _errorQuestionTwo;
            set
            {
                base.SetProperty(ref _errorQuestionTwo, value);
            }
        }

        public string ErrorAnswerQuestionTwo
        {
            get => _errorAnswerQuestionTwo;
            set
            {
                base.SetProperty(ref _errorAnswerQuestionTwo, value);
            }
        }

        public StepTwoViewModel(INavigationService navigationService, IDialogService dialogService)
            : base(navigationService)
        {
            _dialogService = dialogService;

            // Each Command wraps an async method in a lambda, so Execute starts the work and
            // returns without waiting for it.
            NextStepCommand = new Command(async () => await ExecuteNextStepCommandAsync());
            QuestionOneCommand = new Command(async () => await ExecuteQuestionOneCommandAsync());
            QuestionTwoCommand = new Command(async () => await ExecuteQuestionTwoCommandAsync());
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            // The order here is the order the picker lists the questions, minus any already
            // chosen.
            _questions = new string[] { 
                Resource.SecurityQuestion1,
                Resource.SecurityQuestion2,
                Resource.SecurityQuestion3,
                Resource.SecurityQuestion4,
                Resource.SecurityQuestion5,
                Resource.SecurityQuestion6,
                Resource.SecurityQuestion7,
                Resource.SecurityQuestion8,
                Resource.SecurityQuestion9,
            };

            if (navigationData is ActivationWrapper activation) {
                _activation = activation;
            }
        }

        private async Task ExecuteQuestionOneCommandAsync() {
            // Text already chosen for either slot is left out, so both picks stay distinct; with
            // SecurityQuestion3 in slot one and slot two empty, the picker shows 8 entries.
            string[] items = _questions.Where(q => q != QuestionOne && q != QuestionTwo).ToArray();
            int i = await _dialogService.DisplayAsync(Resource.QuestionSecret1, Resource.Cancel, null, items);
            // A negative index counts as no choice and leaves QuestionOne as it was.
            if (i < 0) {
                return;
            }

            // The index points into the filtered items, not into _questions: with
            // SecurityQuestion3 filtered out, index 2 gives SecurityQuestion4.
            QuestionOne = items.ElementAt(i);
        }

        private async Task ExecuteQuestionTwoCommandAsync() {
            // Same filter as for slot one, so the question in slot one is not offered here.
            string[] items = _questions.Where(q => q != QuestionOne && q != QuestionTwo).ToArray();
            int i = await _dialogService.DisplayAsync(Resource.QuestionSecret2, Resource.Cancel, null, items);

            if (i < 0) {
                return;
            }

            QuestionTwo = items.ElementAt(i);
        }

        private async Task ExecuteNextStepCommandAsync() {
            // Clearing every error first makes only the message from this run's first failed check
            // visible.
            ErrorQuestionOne = ErrorAnswerQuestionOne = ErrorQuestionTwo = ErrorAnswerQuestionTwo = null;

            // Checks run in screen order and stop at the first failure; with both questions empty,
            // only ErrorQuestionOne is set. IsNullOrEmpty lets a whitespace-only answer pass.
            if (string.IsNullOrEmpty(QuestionOne)) {
                ErrorQuestionOne = Resource.SecurityQuestionOneRequired;
                return;
            }

            if (string.IsNullOrEmpty(AnswerQuestionOne)) {
                ErrorAnswerQuestionOne = Resource.SecurityQuestionAnswerOneRequired;
                return;
            }

            if (string.IsNullOrEmpty(QuestionTwo)) {
                ErrorQuestionTwo = Resource.SecurityQuestionTwoRequired;
                return;
            }

            if (string.IsNullOrEmpty(AnswerQuestionTwo)) {
                ErrorAnswerQuestionTwo = Resource.SecurityQuestionAnswerTwoRequired;
                return;
            }

            // Values are copied only after all four checks pass, so the wrapper gets no partly
            // filled step.
            _activation.SecurityQuestion1 = QuestionOne;
            _activation.SecurityQuestion2 = QuestionTwo;
            _activation.SecurityAnswer1 = AnswerQuestionOne;
            _activation.SecurityAnswer2 = AnswerQuestionTwo;

            // The same wrapper instance moves on, so later steps see these answers along with the
            // earlier data.
            await _navigationService.NavigateToAsync<StepThreeViewModel>(_activation);
        }
    }
}
