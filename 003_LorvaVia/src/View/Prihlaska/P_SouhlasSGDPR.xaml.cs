/*
 * Shows the consent step of an application: the send button is enabled only while the consent
 * switch is on, and sending submits the stored application with the device identifier to the web
 * service. On success it shows an alert, climbs the parent chain to the enclosing FormPage and
 * pops it, with the loading overlay shown during the request.
 */
using CommunityToolkit.Maui.Views;
using Plugin.Fingerprint.Abstractions;
using Plugin.Fingerprint;
using System;
using System.Threading.Tasks;
using LorvaVia.Model.Base;
using LorvaVia.Model.DtoModel;
using LorvaVia.View.Base;
using LorvaVia.WebService;

using static LorvaVia.WebService.WebService;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.ApplicationModel;


namespace LorvaVia.View.Prihlaska;

public partial class P_SouhlasSGDPR : LoadingPage
{
    private readonly PrihlaskaPojistence prihlaska;

    public P_SouhlasSGDPR(PrihlaskaPojistence prihlaska)
	{
		this.prihlaska = prihlaska;
        InitializeComponent();
		InitializeLoadingPage();
	}

    public override void DefaultValues()
    {
        // Send starts disabled; only the consent switch handler enables it.
        btnSend.IsEnabled = false;
    }

    public override void Localize()
    {
        lblConfirmAgreement.Text = Properties.Resources.ConfirmAgreementUnderText;
        lblTitle.Text = Properties.Resources.GDPRAgreement;
        lblSouhlasPart1.Text = Properties.Resources.InsuranceSubsInstructionPart1;
        lblSouhlasLink.Text = Properties.Resources.LinkEvbeLio;
        lblSouhlasPart2.Text = Properties.Resources.InsuranceSubsInstructionPart2;
        btnPrev.Text = Properties.Resources.Back;
        btnSend.Text = Properties.Resources.Send;
    }

    private async void ButtonNext_Clicked(object? sender, EventArgs e)
    {
        // Consent is checked again, so a click without it does nothing.
        if (swtSouhlas.IsToggled)
        {
            await ValidationAndSend();
        }
    }

    private async void ButtonPrev_Clicked(object? sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }

    public async Task ValidationAndSend()
    {
        ShowLoadingOverlay();
        WebService.WebService wsPojistenec = new WebService.WebService();

        // Only an Ok result shows the alert and closes the form; any other result just hides the
        // overlay and leaves this page open.
        if ((await wsPojistenec.WsPrihlaskaPojistence(await App.GetDeviceUIDAsync(), prihlaska)).resultCode == Model.Responses.ErrorCode.Ok)
        {
            await DisplayAlert(Properties.Resources.OK, Properties.Resources.InsuranceWasSended, Properties.Resources.OK);

            // Vyhledání FormPage v parent kolekci objektů
            Element? element = Parent;
            // Climbing stops at the first FormPage, or at MainPage, in which case nothing is
            // popped.
            while (element is not FormPage)
            {
                element = element.Parent;
                if (element is MainPage)
                {
                    break;
                }
            }

            if (element is FormPage formPage)
            {
                // Pops the FormPage from its NavigationPage, closing the whole form rather than
                // just this step.
                await ((NavigationPage)formPage.Parent).Navigation.PopAsync();
            }
        }

        HideLoadingOverlay();
    }

    private void swtSouhlas_Toggled(object? sender, ToggledEventArgs e)
    {
        btnSend.IsEnabled = e.Value;

        scrView.ScrollToAsync(0, 0, true);
    }

    void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
    {
        Launcher.OpenAsync(new Uri ("https://www.evbelio.cz/"));
    }
}
