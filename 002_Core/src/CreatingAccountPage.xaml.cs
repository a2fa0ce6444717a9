/*
 * Loops a progress animation while an account is created, started by the constructor and stopped
 * when the page disappears. On the main thread, two bars take turns, each shown alone and filled
 * from empty over three seconds.
 */
using System;
using Xamarin.Forms;

namespace Core
{
    public partial class CreatingAccountPage : ContentPage
    {
        private CreatingAccountViewModel ViewModel => BindingContext as CreatingAccountViewModel;

        /// <summary>
        /// Checked only at the top of each cycle, so after it is cleared the running cycle of up to
        /// six seconds still finishes.
        /// </summary>
        public bool _continueAnimation;

        public CreatingAccountPage()
        {
            InitializeComponent();

            _continueAnimation = true;
            StartProgressAnimation();
        }

        // The page is left only for good (back, or a new stack), so the loop ends here.
        protected override void OnDisappearing()
        {
            _continueAnimation = false;
            base.OnDisappearing();
        }

        private void StartProgressAnimation()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Runs until the page closes.
                while(_continueAnimation)
                {
                    progressOut.IsVisible = false;
                    progressIn.IsVisible = true; 

                    // Both bars restart empty each cycle; a bar already at 1 would otherwise
                    // finish its ProgressTo at once.
                    progressIn.Progress = progressOut.Progress = 0;

                    await progressIn.ProgressTo(1, 3000, Easing.SinInOut);      
                    
                    progressOut.IsVisible = true;
                    progressIn.IsVisible = false;

                    await progressOut.ProgressTo(1, 3000, Easing.SinInOut);
                }
            });
        }
    }
}
