/*
 * Builds a view model whose Item holds contact telephone, web and email strings, copied from
 * ResourceWL once in the constructor.
 */
using Xamarin.Forms;

namespace Core
{
	public class NeedHelpViewModel : BaseViewModel
	{
        public NeedHelpWrapper Item { get; set; }

		public NeedHelpViewModel( INavigationService navigationService ) : base( navigationService )
		{
            Item = new NeedHelpWrapper();
            Item.Email = ResourceWL.ContactEmail;
            Item.Web = ResourceWL.ContactWebSite;
            Item.Telephone = ResourceWL.ContactPhone;
        }
	}
    /// <summary>
    /// Has no change notification, so later edits to these properties won't update bound views.
    /// </summary>
    public class NeedHelpWrapper
    {
        public string Telephone { get; set; }
        public string Web { get; set; }
        public string Email { get; set; }
    }
}
