/*
 * Loops a progress animation while the page is shown, with two bars taking turns to fill from 0 to
 * 1 over 1.5 seconds each. Appearing sets a flag and starts the loop on the main thread, and
 * disappearing clears the flag.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivingCodePage : ContentPage
    {
        private bool _continueProgress;
        /// <summary>
        /// Each started loop takes the next number and keeps running only while its number is the
        /// latest.
        /// </summary>
        private int _progressRun;

        public ActivingCodePage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // Set before starting, or the loop condition fails on its first check.
            _continueProgress = true;
            StartProgressAnimation();

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            _continueProgress = false;
            base.OnDisappearing();
        }

        private void StartProgressAnimation()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The flag is read only between cycles, so after leaving the page the current
                // sweep may finish before the loop stops; a loop started since then takes over.
                var run = ++_progressRun;
                while (_continueProgress && run == _progressRun)
                {
                    progressDownloadOut.IsVisible = false;
                    progressDownloadIn.IsVisible = true;

                    // Both bars restart empty on every cycle, so the bar that filled last time
                    // sweeps from 0 again.
                    progressDownloadIn.Progress = progressDownloadOut.Progress = 0;
                    await progressDownloadIn.ProgressTo(1, 1500, Easing.SinInOut);

                    progressDownloadOut.IsVisible = true;
                    progressDownloadIn.IsVisible = false;

                    await progressDownloadOut.ProgressTo(1, 1500, Easing.SinInOut);
                }
            });
        }
    }
}
