using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecoveryPasswordPage : ContentPage
    {
        /// <summary>
        /// The e-mail, phone and commands are bound in XAML to the RecoveryPasswordViewModel set as
        /// BindingContext.
        /// </summary>
        public RecoveryPasswordPage()
        {
            InitializeComponent();
        }
    }
}
