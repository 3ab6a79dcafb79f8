/*
 * Builds a MAUI resource dictionary filled by InitializeComponent from its paired XAML markup.
 */
using Microsoft.Maui.Controls;

namespace LorvaVia.ViewResources
{
    public partial class FormGreenBackgroundStyles : ResourceDictionary
    {
        public FormGreenBackgroundStyles()
        {
            InitializeComponent();
        }
    }
}
