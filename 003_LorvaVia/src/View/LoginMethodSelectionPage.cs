/*
 * Shows the sign-in methods from the view model whose Visible flag is set, reloaded each time the
 * page appears. A tap clears the selection and passes the tapped model to the view model.
 */
using LorvaVia.Model;
using LorvaVia.ViewModels;

namespace LorvaVia.View;

/// <summary>
/// Lists the sign-in methods this phone offers; tapping one opens the page that sets it up.
/// </summary>
public class LoginMethodSelectionPage : ContentPage
{
    private readonly LoginMethodViewModel _vm = new LoginMethodViewModel();
    private readonly ListView _methods;

    public LoginMethodSelectionPage()
    {
        Title = Properties.Resources.Security;
        BindingContext = _vm;
        this.SetDynamicResource(BackgroundColorProperty, "WhiteColor");

        _methods = new ListView
        {
            ItemTemplate = new DataTemplate(() =>
            {
                var cell = new TextCell();
                cell.SetBinding(TextCell.TextProperty, nameof(SecurityModel.TitleMenu));
                return cell;
            })
        };
        _methods.ItemTapped += async (sender, e) =>
        {
            // Clearing first lets the same method be tapped again.
            _methods.SelectedItem = null;
            await _vm.LoginMethodChoose((SecurityModel)e.Item);
        };
        Content = _methods;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // Runs on each appearance, so returning from a set-up page rebuilds the list.
        _methods.ItemsSource = (await _vm.BiometryMethodInit()).Where(x => x.Visible).ToList();
    }
}
