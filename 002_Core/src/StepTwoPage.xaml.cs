/*
 * Code-behind for a page that forwards taps and focus events to commands on its view model.
 * Handlers are attached when the page appears and detached when it disappears, so they run only
 * while it is shown. Focusing either question entry runs its command and then drops focus shortly
 * after. If the binding context is not the expected view model, every handler does nothing.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StepTwoPage : ContentPage
    {
        StepTwoViewModel ViewModel => BindingContext as StepTwoViewModel;

        public StepTwoPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // Paired with the removals in OnDisappearing so repeated appearances do not stack
            // duplicate handlers.
            btnNextStep.Clicked += BtnNextStep_Clicked;
            questionOneList.Focused += QuestionOneList_Focused;
            questionTwoList.Focused += QuestionTwoList_Focused;
            
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            btnNextStep.Clicked -= BtnNextStep_Clicked;
            questionOneList.Focused -= QuestionOneList_Focused;
            questionTwoList.Focused -= QuestionTwoList_Focused;
            base.OnDisappearing();
        }

        private void QuestionOneList_Focused(object sender, FocusEventArgs e)
        {
            ViewModel?.QuestionOneCommand?.Execute(null);
            RemoveFocus(sender);
        }

        private void QuestionTwoList_Focused(object sender, FocusEventArgs e)
        {
            ViewModel?.QuestionTwoCommand?.Execute(null);
            RemoveFocus(sender);
        }

        private void BtnNextStep_Clicked(object sender, System.EventArgs e)
        {
            ViewModel?.NextStepCommand?.Execute(null);
        }

        private void RemoveFocus(object sender) 
        {
            
            // Returning false makes this a one-shot timer firing once after 30 ms; the unfocus
            // itself is posted to the main thread.
            Device.StartTimer(System.TimeSpan.FromMilliseconds(30), () => {
                Device.BeginInvokeOnMainThread(() =>
                {
                    (sender as Entry).Unfocus();
                });
                return false;
            });
 
        }
    }    
}
