// Stands in for Syncfusion's SfBarcode (Syncfusion.SfBarcode.XForms): holds the value to encode and its symbology.
using Xamarin.Forms;

namespace Syncfusion.SfBarcode.XForms
{
    public enum BarcodeSymbolType { QRCode, Code128C }

    public enum QRVersion { Auto }

    public abstract class BarcodeSettings : BindableObject { }

    public class QRBarcodeSettings : BarcodeSettings
    {
        public static readonly BindableProperty XDimensionProperty = BindableProperty.Create(nameof(XDimension), typeof(double), typeof(QRBarcodeSettings), 1d);
        public static readonly BindableProperty VersionProperty = BindableProperty.Create(nameof(Version), typeof(QRVersion), typeof(QRBarcodeSettings), QRVersion.Auto);

        public double XDimension { get => (double)GetValue(XDimensionProperty); set => SetValue(XDimensionProperty, value); }
        public QRVersion Version { get => (QRVersion)GetValue(VersionProperty); set => SetValue(VersionProperty, value); }
    }

    /// <summary>
    /// No barcode is drawn here: the text, font, colour and symbology settings are only stored,
    /// whereas Syncfusion's SfBarcode renders the encoded symbol and, when ShowText is true, the
    /// text.
    /// </summary>
    public class SfBarcode : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SfBarcode));
        public static readonly BindableProperty TextFontProperty = BindableProperty.Create(nameof(TextFont), typeof(Font), typeof(SfBarcode), Font.Default);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(SfBarcode), Color.Default);
        public static readonly BindableProperty SymbologyProperty = BindableProperty.Create(nameof(Symbology), typeof(BarcodeSymbolType), typeof(SfBarcode), BarcodeSymbolType.QRCode);
        public static readonly BindableProperty ShowTextProperty = BindableProperty.Create(nameof(ShowText), typeof(bool), typeof(SfBarcode), true);
        public static readonly BindableProperty SymbologySettingsProperty = BindableProperty.Create(nameof(SymbologySettings), typeof(BarcodeSettings), typeof(SfBarcode));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Font TextFont { get => (Font)GetValue(TextFontProperty); set => SetValue(TextFontProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public BarcodeSymbolType Symbology { get => (BarcodeSymbolType)GetValue(SymbologyProperty); set => SetValue(SymbologyProperty, value); }
        public bool ShowText { get => (bool)GetValue(ShowTextProperty); set => SetValue(ShowTextProperty, value); }
        public BarcodeSettings SymbologySettings { get => (BarcodeSettings)GetValue(SymbologySettingsProperty); set => SetValue(SymbologySettingsProperty, value); }
    }
}
