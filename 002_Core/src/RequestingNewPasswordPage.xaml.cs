/*
 * Plays a looping two-ring progress animation while the bound view model reports busy. The page
 * subscribes to BusyChanged on appearing and unsubscribes on disappearing, so the handler is
 * attached only while the page is visible. It subscribes only if BindingContext already holds a
 * RequestingNewPasswordViewModel at that moment. The handler and the animation loop share
 * _continueProgress: true starts a loop, and false lets the running loop exit after its current
 * cycle.
 */
using System.Runtime.CompilerServices;
using ProgressRingControl.Forms.Plugin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestingNewPasswordPage : ContentPage
    {
        #region Private Fields
        /// <summary>
        /// The loop checks this only at the top of each pass, so clearing it does not cut off a
        /// fill that is already running.
        /// </summary>
        bool _continueProgress = false;
        #endregion

        #region Private Properties
        private RequestingNewPasswordViewModel ViewModel
        {
            // The as-cast yields null when no context is set or it is another type, which is why
            // callers check for null.
            get { return BindingContext as RequestingNewPasswordViewModel; }
        }
        #endregion

        #region Constructors
        public RequestingNewPasswordPage()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        protected override void OnAppearing()
        {
            if (ViewModel != null)
            {
                ViewModel.BusyChanged += ViewModel_BusyChanged;
            }

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            if (ViewModel != null)
            {
                ViewModel.BusyChanged -= ViewModel_BusyChanged;
            }

            base.OnDisappearing();
        }

        private void ViewModel_BusyChanged(bool isBusy)
        {
            if (isBusy)
            {
                _continueProgress = true;
                StartProgressAnimation();
            }
            else
            {
                _continueProgress = false;
            }
        }

        private void StartProgressAnimation()
        {
            // The loop changes controls, so it runs on the main thread, and its awaits yield so
            // the UI stays responsive between steps.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // One pass takes about 3000 ms: the inner ring fills over 1500 ms, then the outer
                // ring fills over 1500 ms.
                while (_continueProgress)
                {
                    progressDownloadOut.IsVisible = false;
                    progressDownloadIn.IsVisible = true;
                    // Both rings go back to zero, so every pass starts from empty rings.
                    progressDownloadIn.Progress = progressDownloadOut.Progress = 0;
                    await progressDownloadIn.ProgressTo(1.0, 1500, Easing.SinInOut);
                    progressDownloadOut.IsVisible = true;
                    progressDownloadIn.IsVisible = false;
                    await progressDownloadOut.ProgressTo(1.0, 1500, Easing.SinInOut);
                }
            });
        }
        #endregion
    }
}
