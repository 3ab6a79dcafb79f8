/*
 * Defines a MAUI resource dictionary whose entries are filled in from its paired XAML markup.
 */
namespace LorvaVia.ViewResources {
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Xaml;
    
    
    public partial class Constants : global::Microsoft.Maui.Controls.ResourceDictionary {
        
        public Constants() {
            // Loads the XAML-declared entries; without this call the dictionary would start empty.
            this.InitializeComponent();
        }
    }
}
