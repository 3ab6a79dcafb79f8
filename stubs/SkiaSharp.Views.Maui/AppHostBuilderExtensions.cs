// Stand-in for SkiaSharp.Views.Maui.Controls.Hosting.AppHostBuilderExtensions (NuGet
// SkiaSharp.Views.Maui.Controls): registers the SkiaSharp views' handlers.
using Microsoft.Maui.Hosting;
using SkiaSharp.Views.Maui.Handlers;

namespace SkiaSharp.Views.Maui.Controls.Hosting;

public static class AppHostBuilderExtensions
{
    public static MauiAppBuilder UseSkiaSharp(this MauiAppBuilder builder) =>
        builder.ConfigureMauiHandlers(handlers => handlers.AddHandler<SKCanvasView, SKCanvasViewHandler>());
}
