// Stand-in for ZXing.Net.MAUI.Controls (not served here): keeps the barcode's format, value and colour and draws nothing.
namespace ZXing.Net.Maui
{
    /// <summary>
    /// Only three formats exist here, while the library's enum declares many more.
    /// </summary>
    public enum BarcodeFormat
    {
        QrCode,
        Code128,
        Ean13
    }
}

namespace ZXing.Net.Maui.Controls
{
    public class BarcodeGeneratorView : View
    {
        public static readonly BindableProperty FormatProperty =
            BindableProperty.Create(nameof(Format), typeof(ZXing.Net.Maui.BarcodeFormat), typeof(BarcodeGeneratorView), ZXing.Net.Maui.BarcodeFormat.QrCode);

        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(nameof(Value), typeof(string), typeof(BarcodeGeneratorView), null);

        public static readonly BindableProperty ForegroundColorProperty =
            BindableProperty.Create(nameof(ForegroundColor), typeof(Color), typeof(BarcodeGeneratorView), Colors.Black);

        public ZXing.Net.Maui.BarcodeFormat Format
        {
            get => (ZXing.Net.Maui.BarcodeFormat)GetValue(FormatProperty);
            set => SetValue(FormatProperty, value);
        }

        public string Value
        {
            get => (string)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public Color ForegroundColor
        {
            get => (Color)GetValue(ForegroundColorProperty);
            set => SetValue(ForegroundColorProperty, value);
        }
    }
}
