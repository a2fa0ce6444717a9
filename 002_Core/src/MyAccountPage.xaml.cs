/*
 * Xamarin.Forms page that saves the account through its view model whenever the name or email
 * entry loses focus, passing false for name and true for email.
 */
using Xamarin.Forms;

namespace Core
{
    public partial class MyAccountPage : BackToHomePage
    {
        /// <summary>
        /// Null unless BindingContext is a MyAccountViewModel, so both handlers need that binding
        /// before they run.
        /// </summary>
        private MyAccountViewModel ViewModel =>
            BindingContext as MyAccountViewModel;

        public MyAccountPage()
        {
            InitializeComponent();
        }

        public void EntryNome_UnFocused(object sender, FocusEventArgs e)
        {
            ViewModel.SaveAccountCommand.Execute(false);
        }

        public void EntryEmail_UnFocused(object sender, FocusEventArgs e)
        {
            ViewModel.SaveAccountCommand.Execute(true);
        }
    }
}
