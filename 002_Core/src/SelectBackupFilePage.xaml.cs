/*
 * Runs the view model's search command when the search entry gets focus, and plays a looping
 * two-ring progress animation while the view model reports busy. Both handlers are attached in
 * OnAppearing and detached in OnDisappearing, so the page reacts only while shown. The busy
 * handler and the animation loop share a flag and a run counter on the main thread.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    public partial class SelectBackupFilePage : ContentPage
    {
        public SelectBackupFilePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when the binding context is not a SelectBackupFileViewModel, and then no busy
        /// subscription is made.
        /// </summary>
        SelectBackupFileViewModel ViewModel => BindingContext as SelectBackupFileViewModel;
        bool _continueProgress;
        /// <summary>
        /// Each loop start increments this and keeps its own copy, so only the latest loop keeps
        /// running.
        /// </summary>
        int _progressRun;

        protected override void OnAppearing()
        {
            searchFileEntry.Focused += SearchFileEntry_Focused;

            if (ViewModel != null)
                ViewModel.BusyChanged += ViewModel_BusyChanged;

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            searchFileEntry.Focused -= SearchFileEntry_Focused;

            if (ViewModel != null)
                ViewModel.BusyChanged -= ViewModel_BusyChanged;

            base.OnDisappearing();
        }

        async void SearchFileEntry_Focused(object sender, FocusEventArgs e)
        {
            ViewModel.SearchFileCommand.Execute(null);
            // Dropping focus at once lets the next tap focus the entry again and rerun the search.
            searchFileEntry.Unfocus();
        }

        void ViewModel_BusyChanged(bool isBusy)
        {
            if (isBusy)
            {
                _continueProgress = true;
                StartProgressAnimation();
            }
            else
            {
                // No new loop starts here, and the rings are left as the last pass set them.
                _continueProgress = false;
            }
        }

        /// <summary>
        /// Both rings start hidden in XAML; this loop shows one at a time. Each pass is about 3000
        /// ms, two 1500 ms fills. Clearing _continueProgress only ends the loop after the running
        /// pass finishes; a loop started since then takes over.
        /// </summary>
        void StartProgressAnimation()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var run = ++_progressRun;
                while (_continueProgress && run == _progressRun)
                {

                    progressDownloadOut.IsVisible = false;
                    progressDownloadIn.IsVisible = true;

                    // Both rings go back to 0 on each pass so that ProgressTo fills from empty.
                    // Without this, both would stay at 1.0 after the first pass and show no
                    // movement.
                    progressDownloadIn.Progress = progressDownloadOut.Progress = 0;

                    await progressDownloadIn.ProgressTo(1.0, 1500, Easing.SinInOut);

                    progressDownloadOut.IsVisible = true;
                    progressDownloadIn.IsVisible = false;

                    await progressDownloadOut.ProgressTo(1.0, 1500, Easing.SinInOut);
                }

            });
        }
    }
}
