using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PinAccessPage : ContentPage
    {
        private PinAccessViewModel ViewModel => BindingContext as PinAccessViewModel;

        public PinAccessPage()
        {
            InitializeComponent();
        }

        #region LifeCycle
        /// <summary>
        /// This applies when the content of a page appear
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Page Life Cycle
            ViewModel.OnAppearing();

            // Subscribed after OnAppearing and removed in OnDisappearing, so each appearance adds
            // exactly one handler and the page is not held by the view model.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// This applies when the content of a page disappear
        /// </summary>
        protected override void OnDisappearing()
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            }

            // Page Life Cycle
            ViewModel?.OnDisappearing();

            base.OnDisappearing();
        }
        #endregion

        #region Event
        /// <summary>
        /// Updates the pin indicators after a view model property has changed
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "PinText":

                    // PinText longer than the six dots would index past stackPins.Children, so
                    // such a value leaves the dots unchanged instead of throwing.
                    if (ViewModel.PinText.Length > PinAccessViewModel.PinLength)
                        return;

                    for (int i = 0; i < ViewModel.PinText.Length; i++)
                        (stackPins.Children[i] as SvgImage).ResourceId = "ic_pin_filled";

                    // Resets every dot after the typed digits, so erasing a digit or clearing
                    // after an error returns those dots to empty.
                    for (int i = ViewModel.PinText.Length; i < stackPins.Children.Count; i++)
                        (stackPins.Children[i] as SvgImage).ResourceId = "ic_pin_empty";

                    break;

                case "PinError":

                    // Only a non-empty error paints all dots red; clearing PinError leaves them
                    // until the next PinText change redraws them.
                    if (string.IsNullOrEmpty(ViewModel.PinError) == false)
                        for (int i = 0; i < stackPins.Children.Count; i++)
                            (stackPins.Children[i] as SvgImage).ResourceId = "ic_pin_error";

                    break;
            }
        }

        /// <summary>
        /// This method manage numpad pressed event
        /// </summary>
        private async void Button_Pressed(object sender, System.EventArgs e)
        {
            // Pressed and Released each run a 250 ms fade, so a quick tap can start the release
            // fade before the press fade ends.
            await (sender as Button)?.ChangeBackgroundColorTo
            (
                Xamarin.Forms.Color.FromHex("#1A098943"),
                250,
                Easing.SinIn
            );
        }

        /// <summary>
        /// This method manage numpad released event
        /// </summary>
        private async void Button_Released(object sender, System.EventArgs e)
        {
            await (sender as Button)?.ChangeBackgroundColorTo
            (
                Color.Transparent,
                250,
                Easing.SinOut
            );
        }

        /// <summary>
        /// This method manage numpad clicked event
        /// </summary>
        private void Button_Clicked(object sender, System.EventArgs e)
        {
            // Sends the button's digit text, "0" to "9", to the view model; the erase key is bound
            // to EraseTextCommand in XAML instead.
            ViewModel?.EnterTextCommand?.Execute((sender as Button).Text);
        }

        #endregion
    }
}
