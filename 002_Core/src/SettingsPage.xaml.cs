/*
 * Page code-behind that passes each switch's new on/off value to the matching command on its bound
 * SettingsViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : BackToHomePage
    {
        /// <summary>
        /// Null when the binding context is missing or of another type, so the toggle handlers then
        /// do nothing.
        /// </summary>
        private SettingsViewModel ViewModel => BindingContext as SettingsViewModel;

        public SettingsPage()
        {
            InitializeComponent();
        }

        private void FingerprintToggled(object sender, ToggledEventArgs e)
        {
            // Passes the switch's new state as the command parameter; nothing runs if the command
            // is unset.
            ViewModel?.FingerprintToggledCommand?
                .Execute(e.Value);
        }

        private void DontRememberToggled(object sender, ToggledEventArgs e)
        {
            ViewModel?.DontRememberToggledCommand?
                .Execute(e.Value);
        }
    }
}
