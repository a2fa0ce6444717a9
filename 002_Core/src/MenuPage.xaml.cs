/*
 * Code-behind for a page that resolves its view model from the container, subscribing it while the
 * page is shown and unsubscribing when it leaves.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
	public partial class MenuPage : ContentPage
	{
		private MenuViewModel ViewModel => BindingContext as MenuViewModel;
		
		public MenuPage()
		{
			InitializeComponent();
			BindingContext = IoCContainer.Instance.Resolve<MenuViewModel>();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			ViewModel.Subscribe();
		}

		protected override void OnDisappearing()
		{
			// Unsubscribes before the base call; null-conditional, so a binding context that isn't
			// a MenuViewModel is skipped here but not in OnAppearing.
			ViewModel?.UnSubscribe();
			
			base.OnDisappearing();
		}
	}
}
