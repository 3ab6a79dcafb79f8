using SkiaSharp;
using ZXing;

namespace LorvaVia.View;

/// <summary>
/// Scans the pairing QR code: the camera takes a picture, the code is read from it and handed to
/// CallbackEvent, and the page closes.
/// </summary>
public class QRScannerPage : ContentPage
{
    public event EventHandler<object> CallbackEvent;

    public QRScannerPage()
    {
        Title = Properties.Resources.ScanQRCode;
        this.SetDynamicResource(BackgroundColorProperty, "WhiteColor");
        var back = new Button { Text = Properties.Resources.Back };
        back.Clicked += async (sender, e) => await Navigation.PopModalAsync();
        Content = new StackLayout { Children = { new Label { Text = Properties.Resources.ScanInfo, Margin = new Thickness(20) }, back } };
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        string code = await Scan();
        await Navigation.PopModalAsync();
        if (!string.IsNullOrEmpty(code))
        {
            CallbackEvent?.Invoke(this, code);
        }
    }

    /// <summary>
    /// Null when no picture was taken or no QR code is in it.
    /// </summary>
    private static async Task<string> Scan()
    {
        FileResult photo = await MediaPicker.Default.CapturePhotoAsync();
        if (photo == null)
        {
            return null;
        }

        using var stream = File.OpenRead(photo.FullPath);
        using var bitmap = SKBitmap.Decode(stream);
        using var pixels = bitmap?.Copy(SKColorType.Bgra8888);
        if (pixels == null)
        {
            return null;
        }

        var reader = new BarcodeReaderGeneric { Options = { PossibleFormats = new[] { BarcodeFormat.QR_CODE } } };
        return reader.Decode(new RGBLuminanceSource(pixels.Bytes, pixels.Width, pixels.Height, RGBLuminanceSource.BitmapFormat.BGRA32))?.Text;
    }
}
