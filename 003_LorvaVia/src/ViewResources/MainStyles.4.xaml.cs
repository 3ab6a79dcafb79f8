using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace LorvaVia.ViewResources
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainStyles : ResourceDictionary
    {
        private sealed partial class StyleState
        {
            /// <summary>
            /// Parameterless and empty, so constructing a StyleState runs no setup and has no side
            /// effects.
            /// </summary>
            public StyleState() { }
        }
    }
}
