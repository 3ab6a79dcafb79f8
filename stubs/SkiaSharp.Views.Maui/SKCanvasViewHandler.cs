// Stand-in for SkiaSharp.Views.Maui.Handlers.SKCanvasViewHandler (NuGet SkiaSharp.Views.Maui.Core):
// the handler registered for SKCanvasView. A phone without a native screen has no platform view to
// create: the view draws into its own surface (SKCanvasView.InvalidateSurface).
using Microsoft.Maui.Handlers;
using SkiaSharp.Views.Maui.Controls;

namespace SkiaSharp.Views.Maui.Handlers;

public class SKCanvasViewHandler : ViewHandler<SKCanvasView, object>
{
    public static readonly PropertyMapper<SKCanvasView, SKCanvasViewHandler> SKCanvasViewMapper =
        new PropertyMapper<SKCanvasView, SKCanvasViewHandler>(ViewMapper);

    public SKCanvasViewHandler() : base(SKCanvasViewMapper)
    {
    }

    protected override object CreatePlatformView() => new object();
}
