/*
 * Forwards taps on its button to the bound view model's register command, attaching the handler
 * while the page is shown and detaching it when hidden.
 */
using System;
using Xamarin.Forms;

namespace Core
{
    public partial class BeginRegisterPage : ContentPage
    {
        private BeginRegisterViewModel ViewModel => BindingContext as BeginRegisterViewModel;

        public BeginRegisterPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // Paired with the removal in OnDisappearing so repeated appearances don't stack
            // handlers and run the command several times per tap.
            btnBeginRegister.Clicked += BtnBeginRegister_Clicked;

            base.OnAppearing();
        }

        private void BtnBeginRegister_Clicked(object sender, EventArgs e)
        {
            // Does nothing if BindingContext isn't that view model or the command is unset.
            ViewModel?.BeginRegisterCommand?.Execute(null);
        }

        protected override void OnDisappearing()
        {
            btnBeginRegister.Clicked -= BtnBeginRegister_Clicked;

            base.OnDisappearing();
        }
    }
}
