/*
 * XAML resource dictionary whose constructor loads its markup through InitializeComponent.
 */
namespace LorvaVia.ViewResources
{
    public partial class Colors : ResourceDictionary
    {
        public Colors()
        {
            InitializeComponent();
        }

    }
}
