// Stand-in for CommunityToolkit.Maui's AppBuilderExtensions.UseMauiCommunityToolkit and its XAML
// namespace (NuGet CommunityToolkit.Maui).
using Microsoft.Maui.Hosting;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]

namespace CommunityToolkit.Maui;

public static class AppBuilderExtensions
{
    /// <summary>The toolkit's views need no handlers of their own: they are built of MAUI views.</summary>
    public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
}
