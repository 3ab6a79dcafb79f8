using CommunityToolkit.Maui;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Hosting;
using SkiaSharp.Views.Maui.Controls.Hosting;
#if ANDROID
using Microsoft.Maui.Controls.Compatibility.Hosting;
#endif

namespace LorvaVia;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiCommunityToolkit()
            .UseMauiApp<App>()
            .UseSkiaSharp()
            .ConfigureMauiHandlers(handlers =>
            {
                handlers.AddHandler<SkiaSharp.Views.Maui.Controls.SKCanvasView, SkiaSharp.Views.Maui.Handlers.SKCanvasViewHandler>();
#if ANDROID
                handlers.AddCompatibilityRenderer(typeof(CustomRenderers.CustomButton), typeof(Platforms.Android.CustomRenderers.CustomButtonRenderer));
                handlers.AddCompatibilityRenderer(typeof(CustomRenderers.CustomDatePicker), typeof(Platforms.Android.CustomRenderers.CustomDatePickerRenderer));
                handlers.AddCompatibilityRenderer(typeof(CustomRenderers.CustomEntry), typeof(Platforms.Android.CustomRenderers.CustomEntryRenderer));
                handlers.AddCompatibilityRenderer(typeof(CustomRenderers.CustomPicker), typeof(Platforms.Android.CustomRenderers.CustomPickerRenderer));
                handlers.AddCompatibilityRenderer(typeof(CustomRenderers.CustomTimePicker), typeof(Platforms.Android.CustomRenderers.CustomTimePickerRenderer));
                handlers.AddCompatibilityRenderer(typeof(CustomRenderers.CustomWebView), typeof(Platforms.Android.CustomRenderers.CustomWebViewRenderer));
                handlers.AddHandler(typeof(CustomRenderers.NonSelectableListView), typeof(Platforms.Android.CustomRenderers.NonSelectableListViewRenderer));
                handlers.AddCompatibilityRenderer(typeof(CustomRenderers.RefundWebView), typeof(Platforms.Android.CustomRenderers.RefundWebViewRenderer));
#endif
            }).ConfigureFonts(fonts =>
            {
                fonts.AddFont("materialdesignicons_webfont.ttf", "webfont");
                fonts.AddFont("Poppins_Regular.ttf", "PoppinsRegular");
                fonts.AddFont("Poppins_SemiBold.ttf", "PoppinsSemiBold");
                fonts.AddFont("Roboto_Regular.ttf", "RobotoRegular");
                fonts.AddFont("WorkSans_Bold.ttf", "WorkSansBold");
                fonts.AddFont("WorkSans_ExtraBold.ttf", "WorkSansExtraBold");
                fonts.AddFont("WorkSans_Regular.ttf", "WorkSansRegular");
                fonts.AddFont("WorkSans_SemiBold.ttf", "WorkSansSemiBold");

            }).ConfigureEffects(effect =>
            {
#if ANDROID
                effect.Add<View.Effects.TouchEffect, Platforms.Android.CustomRenderers.TouchEffect>();
#endif
            });

        return builder.Build();
    }
}
