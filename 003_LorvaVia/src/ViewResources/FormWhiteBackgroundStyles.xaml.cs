/*
 * Code-behind for a XAML resource dictionary; construction loads its declared resources.
 */
using LorvaVia.CustomRenderers;

namespace LorvaVia.ViewResources;

public partial class FormWhiteBackgroundStyles : ResourceDictionary
{
	public FormWhiteBackgroundStyles()
	{
		// Without this call, none of the markup's resources are added.
		InitializeComponent();
	}
}
