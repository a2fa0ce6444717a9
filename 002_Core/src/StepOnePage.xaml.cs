/*
 * Relays taps on the next-step button and focus on the country entry to the bound view model's
 * commands, then takes focus back off the entry shortly after so it acts like a button. Handlers
 * are attached on each appearance and detached on each disappearance.
 */
using Xamarin.Forms;

namespace Core
{
    public partial class StepOnePage : ContentPage
    {
        /// <summary>
        /// Null when the binding context is not a StepOneViewModel, so the handlers' null checks
        /// skip the command.
        /// </summary>
        StepOneViewModel ViewModel => BindingContext as StepOneViewModel;

        public StepOnePage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // Paired with the removals in OnDisappearing; without them, each reappearance would
            // add another handler and run the command again.
            btnNextStep.Clicked += BtnNextStep_Clicked;
            countryList.Focused += CountryList_Focused;
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            btnNextStep.Clicked -= BtnNextStep_Clicked;
            countryList.Focused -= CountryList_Focused;
            base.OnDisappearing();
        }

        void CountryList_Focused(object sender, FocusEventArgs e)
        {
            ViewModel?.CountryCommand?.Execute(null);
            RemoveFocus(sender);
        }

        void BtnNextStep_Clicked(object sender, System.EventArgs e)
        {
            ViewModel?.NextStepCommand?.Execute(null);
        }

        void RemoveFocus(object sender)
        {
            // Unfocus is delayed 30 ms and run on the main thread. Returning false stops the timer
            // after one firing.
            Device.StartTimer(System.TimeSpan.FromMilliseconds(30), () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    (sender as Entry).Unfocus();
                });
                return false;
            });
        }
    }
}
