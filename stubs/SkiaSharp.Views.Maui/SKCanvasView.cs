// Stand-in for SkiaSharp.Views.Maui.Controls.SKCanvasView (NuGet SkiaSharp.Views.Maui.Controls): a
// view the app paints with SkiaSharp. InvalidateSurface draws into a raster surface of the view's
// size by raising PaintSurface; the drawn picture stays in Snapshot for the host to show.
namespace SkiaSharp.Views.Maui.Controls;

public class SKCanvasView : View
{
    public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

    /// <summary>The picture of the last paint, null before the first one.</summary>
    public SKImage Snapshot { get; private set; }

    public void InvalidateSurface()
    {
        int width = (int)Math.Ceiling(Width > 0 ? Width : WidthRequest);
        int height = (int)Math.Ceiling(Height > 0 ? Height : HeightRequest);
        if (width <= 0 || height <= 0)
            return;

        var info = new SKImageInfo(width, height);
        using var surface = SKSurface.Create(info);
        PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
        surface.Flush();
        var previous = Snapshot;
        Snapshot = surface.Snapshot();
        previous?.Dispose();
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        InvalidateSurface();
    }
}
