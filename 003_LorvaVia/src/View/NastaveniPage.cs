/*
 * Binds the settings page's switches and SOS contact fields to stored app settings and lists
 * security login methods from the view model. The constructor loads the stored values into the
 * controls. Toggle handlers write changes back immediately, and the SOS fields are stored when
 * they lose focus. The phone number is stored only if it is empty or passes validation; otherwise
 * an alert lets the user keep editing or clear both SOS entries.
 */
using System;
using System.Linq;
using DevExpress.Maui.Editors;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Plugin.Fingerprint;
using LorvaVia.Database;
using LorvaVia.Extensions;
using LorvaVia.Model;
using LorvaVia.Properties;
using LorvaVia.Utils;
using LorvaVia.View.Base;
using LorvaVia.ViewModels;

namespace LorvaVia.View;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class NastaveniPage : BasePage
{
    #region Constructors

    public NastaveniPage()
    {
        InitializeComponent();
        InitializeBasePage();

        // The security list and its label stay hidden unless the current user id is zero or
        // greater.
        if (App.Users.Current.userId >= 0)
        {
            ltvSecurity.IsVisible = true;
            lblSecurity.IsVisible = true;
        }
        
        swtExportToCalendar.IsToggled = "calExpEvent".IsSettingsTrue();
        
        // Section SOS kontakt
        swtRemindSos.IsToggled = "sosPerRemind".IsSettingsTrue();
        txtSosPersonName.Text = AppSettings.GetStringForKey("sosPerName");
        txtSosPersonNumber.Text = AppSettings.GetStringForKey("sosPerNum");
        
        lblVersionNumber.Text = AppSettings.GetStringForKey("currentVerNum");
    }

    #endregion

    #region Class Methods

    public override async void Localize()
    {
        if (BindingContext is not NastavenViewModel viewModel)
            return;

        lblExportToCalendar.Text = Properties.Resources.SettingExportCalendar;
        lblRemindSos.Text = Properties.Resources.SettingsSosReminder;
        lblVersionNumberLabel.Text = Properties.Resources.SettingVersionNumber;

        ltvSecurity.Header = Properties.Resources.Security;
        // Only entries flagged Visible are shown; the list is built after awaiting the view model,
        // so it appears after the labels are set.
        ltvSecurity.ItemsSource = (await viewModel.BiometryMethodInit()).Where(x => x.Visible).ToList();
    }

    protected override bool OnBackButtonPressed()
    {
        // Unfocusing first raises the entries' Unfocused handlers, so the SOS name and number are
        // stored or checked before the page is left.
        UnfocusEntries();

        return base.OnBackButtonPressed();
    }

    private void UnfocusEntries()
    {
        if (txtSosPersonName.IsFocused)
        {
            txtSosPersonName.Unfocus();
        }

        if (txtSosPersonNumber.IsFocused)
        {
            txtSosPersonNumber.Unfocus();
        }
    }

    private void Handle_ExportToCalendar(object sender, ToggledEventArgs e)
    {
        AppSettings.SetForKey("calExpEvent", ((Switch)sender).IsToggled);
    }

    private void Handle_RemindSos(object sender, ToggledEventArgs e)
    {
        AppSettings.SetForKey("sosPerRemind", ((Switch)sender).IsToggled);
    }

    private void TxtSosPersonName_Unfocused(object sender, FocusEventArgs e)
    {
        AppSettings.SetForKey("sosPerName", ((TextEdit)sender).Text);
    }

    private async void TxtSosPersonNumber_Unfocused(object sender, FocusEventArgs e)
    {
        var text = ((TextEdit)sender).Text;

        // An empty value is accepted, so clearing the field stores an empty number instead of
        // showing an error.
        if (ValidationUtils.PhoneNumber(text) || string.IsNullOrEmpty(text))
        {
            AppSettings.SetForKey("sosPerNum", text);
            
            return;
        }
        
        var acceptText = Properties.Resources.OK;
        var declineText = Properties.Resources.DeleteNumber;
        
        // Checks whether this page is the current page of the detail navigation stack, because the
        // unfocus can fire after navigating away.
        var currentPage = ((NavigationPage)((MainPage)Application.Current!.MainPage!)?.Detail!).CurrentPage;
        var isSettingsPageOnTop = currentPage is NastaveniPage;

        if (!isSettingsPageOnTop)
        {
            acceptText = Properties.Resources.Setting;
        }
        
        var response = await DisplayAlert(Properties.Resources.Error, Properties.Resources.ErrorPhoneNumber, acceptText, declineText);

        if (response)
        {
            // Off the settings page, accepting pushes a new settings page; on it, accepting just
            // closes the alert, leaving the invalid text in the field unsaved.
            if (!isSettingsPageOnTop)
            {
                await ((MainPage)Application.Current!.MainPage)!.Detail.Navigation.PushAsync(new NastaveniPage());
            }
        }
        else
        {
            // Declining clears both the name and the number, in the fields and in storage, so no
            // half-filled SOS contact remains.
            txtSosPersonName.Text = "";
            AppSettings.DeleteValueKey("sosPerName");

            txtSosPersonNumber.Text = "";
            AppSettings.DeleteValueKey("sosPerNum");
        }
    }

    private async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        if (BindingContext is not NastavenViewModel viewModel)
            return;

        UnfocusEntries();

        if (e.Item == null)
            return;

        var securityModel = e.Item as SecurityModel;

        await viewModel.LoginMethodChoose(securityModel);

        ((ListView)sender).SelectedItem = null;
    }

    #endregion
}
