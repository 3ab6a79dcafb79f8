using Microsoft.Maui.Controls.Xaml;

namespace LorvaVia.ViewResources
{
    [XamlFilePath("ViewResources\\MainStyles.xaml")]
    public partial class MainStyles : global::Microsoft.Maui.Controls.ResourceDictionary
    {
    }
}
