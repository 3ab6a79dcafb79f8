/*
 * Backs a build-time-compiled XAML resource dictionary, filled when constructed.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace LorvaVia.ViewResources
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainStyles : ResourceDictionary
    {
        public MainStyles()
        {
            // Generated from the paired XAML; loads its resources into this dictionary.
            InitializeComponent();
        }
    }
}
