/*
 * Navigation page built either from its XAML or around a given root page.
 */
using LorvaVia.ViewResources;

namespace LorvaVia.View.Base;

public partial class FormPage : NavigationPage
{
    public FormPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// This constructor skips InitializeComponent, so the XAML content isn't loaded.
    /// </summary>
    public FormPage(Page page) : base(page) { }
}
