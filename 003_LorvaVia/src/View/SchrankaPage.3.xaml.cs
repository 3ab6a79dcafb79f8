using LorvaVia.ViewModel;
using LorvaVia.View.Base;
namespace LorvaVia.View;

public partial class SchrankaPage : LoadingPage
{
	public SchrankaPage(SchrankaVM schrankaVM)
	{
		InitializeComponent();
		// The XAML bindings, such as Message and Insert, resolve against this view model.
		BindingContext = schrankaVM;
	}
}
