/*
 * Forwards taps on the end-register button to the bound view model's NextStepCommand, attaching
 * the handler when the page appears and detaching it when it disappears.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StepThreePage : ContentPage
    {
        /// <summary>
        /// Yields null when BindingContext is absent or of another type.
        /// </summary>
        StepThreeViewModel ViewModel => BindingContext as StepThreeViewModel;

        public StepThreePage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // Paired with the removal in OnDisappearing so that repeated appearances don't stack
            // duplicate handlers.
            btnEndRegister.Clicked += BtnEndRegister_Clicked;
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            btnEndRegister.Clicked -= BtnEndRegister_Clicked;
            base.OnDisappearing();
        }

        #region Events

        private void BtnEndRegister_Clicked(object sender, System.EventArgs e)
        {
            // Silently does nothing when the view model or its command is null.
            ViewModel?.NextStepCommand?.Execute(null);
        }

        #endregion
    }
}
