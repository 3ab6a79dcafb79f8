using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LorvaVia.ViewResources;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MainStyles : ResourceDictionary
{
    /// <summary>
    /// Must be constructed before any page resolves styles defined in this dictionary.
    /// </summary>
    public MainStyles()
    {
        // Loads the compiled XAML; without it the dictionary stays empty.
        InitializeComponent();
    }
}
