using SkiaSharp;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;

namespace LorvaVia.View.EditPhoto;

/// <summary>
/// Takes or picks a photo for a form, lets the user turn it by quarter turns, and hands the
/// result back: PhotoPathCallbackEvent gives the photo's base name, ReturnCroppedBitmapEvent the
/// turned picture (null when the user goes back without one). ImagePathCallbackEvent is declared for
/// its subscriber and not raised: the form gets the picture only as the PDF made from the bitmap.
/// </summary>
public class RotatePhotoPage : ContentPage
{
    public event EventHandler<string> PhotoPathCallbackEvent;
    public event EventHandler<string> ImagePathCallbackEvent;
    public event EventHandler<SKBitmap> ReturnCroppedBitmapEvent;

    private readonly SKCanvasView _preview;
    private SKBitmap _bitmap;

    public RotatePhotoPage()
    {
        Title = Properties.Resources.ComplaintForm;
        this.SetDynamicResource(BackgroundColorProperty, "WhiteColor");

        _preview = new SKCanvasView { HeightRequest = 400 };
        _preview.PaintSurface += OnPaintSurface;

        var take = new Button { Text = Properties.Resources.TakePhoto };
        take.Clicked += async (sender, e) => LoadPhoto(await MediaPicker.Default.CapturePhotoAsync());
        var pick = new Button { Text = Properties.Resources.ChoosePhoto };
        pick.Clicked += async (sender, e) => LoadPhoto(await MediaPicker.Default.PickPhotoAsync());
        var rotate = new Button { Text = Properties.Resources.Rotate };
        rotate.Clicked += (sender, e) => Rotate();
        var save = new Button { Text = Properties.Resources.Save };
        save.Clicked += async (sender, e) => await Return(_bitmap);
        var back = new Button { Text = Properties.Resources.Back };
        back.Clicked += async (sender, e) => await Return(null);

        Content = new StackLayout { Children = { _preview, take, pick, rotate, save, back } };
    }

    private void LoadPhoto(FileResult photo)
    {
        if (photo == null)
        {
            return;
        }

        using (var stream = File.OpenRead(photo.FullPath))
        {
            _bitmap = SKBitmap.Decode(stream);
        }
        PhotoPathCallbackEvent?.Invoke(this, Path.GetFileNameWithoutExtension(photo.FileName));
        _preview.InvalidateSurface();
    }

    /// <summary>
    /// A quarter turn clockwise: width and height swap.
    /// </summary>
    private void Rotate()
    {
        if (_bitmap == null)
        {
            return;
        }

        var rotated = new SKBitmap(_bitmap.Height, _bitmap.Width);
        using (var canvas = new SKCanvas(rotated))
        {
            canvas.Translate(rotated.Width, 0);
            canvas.RotateDegrees(90);
            canvas.DrawBitmap(_bitmap, 0, 0);
        }
        _bitmap.Dispose();
        _bitmap = rotated;
        _preview.InvalidateSurface();
    }

    private void OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
    {
        e.Surface.Canvas.Clear(SKColors.White);
        if (_bitmap != null)
        {
            e.Surface.Canvas.DrawBitmap(_bitmap, SKRect.Create(e.Info.Width, e.Info.Height));
        }
    }

    private async Task Return(SKBitmap bitmap)
    {
        ReturnCroppedBitmapEvent?.Invoke(this, bitmap);
        await Navigation.PopModalAsync();
    }
}
