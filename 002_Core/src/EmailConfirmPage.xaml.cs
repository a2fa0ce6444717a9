/*
 * Xamarin.Forms page that, each time it appears, waits five seconds and then runs the bound view
 * model's NextCommand.
 */
using System;
using Xamarin.Forms;

namespace Core
{
    public partial class EmailConfirmPage : ContentPage
    {
        EmailConfirmViewModel ViewModel => BindingContext as EmailConfirmViewModel;

        public EmailConfirmPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            await System.Threading.Tasks.Task.Delay(5000);
            // Does nothing if BindingContext is not an EmailConfirmViewModel or NextCommand is
            // null.
            ViewModel?.NextCommand?.Execute(null);
            base.OnAppearing();
        }
    }
}
