// Stand-in for the ZXing.Net.Mobile.Forms package (not served): no camera here, so a read is
// raised by the host or a test through RaiseScanResult. Result is ZXing.Net's own type.
using System.Windows.Input;
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public static readonly BindableProperty IsScanningProperty =
            BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false);

        public static readonly BindableProperty IsAnalyzingProperty =
            BindableProperty.Create(nameof(IsAnalyzing), typeof(bool), typeof(ZXingScannerView), true);

        public static readonly BindableProperty ResultProperty =
            BindableProperty.Create(nameof(Result), typeof(Result), typeof(ZXingScannerView), null, BindingMode.TwoWay);

        public static readonly BindableProperty ScanResultCommandProperty =
            BindableProperty.Create(nameof(ScanResultCommand), typeof(ICommand), typeof(ZXingScannerView), null);

        public bool IsScanning
        {
            get => (bool)GetValue(IsScanningProperty);
            set => SetValue(IsScanningProperty, value);
        }

        public bool IsAnalyzing
        {
            get => (bool)GetValue(IsAnalyzingProperty);
            set => SetValue(IsAnalyzingProperty, value);
        }

        public Result Result
        {
            get => (Result)GetValue(ResultProperty);
            set => SetValue(ResultProperty, value);
        }

        public ICommand ScanResultCommand
        {
            get => (ICommand)GetValue(ScanResultCommandProperty);
            set => SetValue(ScanResultCommandProperty, value);
        }

        /// <summary>
        /// What a camera read does: sets Result, then runs ScanResultCommand with it. A camera reads
        /// only while scanning and analysing are on, so a read at other times is dropped.
        /// </summary>
        public void RaiseScanResult(Result result)
        {
            if (!IsScanning || !IsAnalyzing)
                return;

            Result = result;
            if (ScanResultCommand?.CanExecute(result) == true)
                ScanResultCommand.Execute(result);
        }
    }
}

namespace ZXing.Mobile
{
    // The package's ZXing.Mobile namespace, which ScanPage imports; nothing in it is used.
    internal static class NamespacePlaceholder { }
}
