
/*
 * Code-behind for a XAML content page; its constructor loads the page's markup.
 */
namespace LorvaVia.View;

public partial class RegisterFromPageOne : ContentPage
{
    public RegisterFromPageOne()
    {
        // Builds the XAML-declared elements; code touching them must come after this call.
        InitializeComponent();

    }
}
