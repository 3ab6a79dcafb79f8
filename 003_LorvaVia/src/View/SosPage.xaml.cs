/*
 * Builds an SOS screen where four tappable grids either open the phone dialer or prepare an SMS,
 * for the saved personal contact, a fixed call-centre number, or 112. The personal contact's
 * number is read from the "sosPerNum" setting at each tap, so a newly saved contact is used
 * without rebuilding the page. Localize fills the labels from resources and settings. The SMS path
 * adds a map link when App.Location holds a position and still sends the message without one.
 */
using System.Net;
using Microsoft.Maui.ApplicationModel.Communication;
using LorvaVia.Utils;
using LorvaVia.View.Base;

namespace LorvaVia.View;

public partial class SosPage : BasePage
{
    public SosPage()
	{
		InitializeComponent();
        
        InitializeBasePage();

        // Alignment is set on Loaded rather than here, after the label has been created and laid
        // out.
        Loaded += SosPage_Loaded;

        // Each command reads the setting inside the lambda, so the value is taken when tapped, not
        // when the page is built.
        btnPhoneCall.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = new Command(async () => await ClickedPhoneCall(btnPhoneCall, AppSettings.GetStringForKey("sosPerNum")))
        });
        
        btnSosSms.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = new Command(async () => await ClickedSosSms(btnSosSms, AppSettings.GetStringForKey("sosPerNum")))
        });
        
        btnCallCentrum.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = new Command(async () => await ClickedPhoneCall(btnCallCentrum, "+420555000111"))
        });
        
        btnSos112.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = new Command(async () => await ClickedPhoneCall(btnSos112, "112"))
        });

        // Starts refreshing the current position through the dispatcher, so the constructor does
        // not wait for it.
        Dispatcher.Dispatch(async () => await LocationUtils.UpdateCurrentPosition());
	}
    
    private void SosPage_Loaded(object? sender, EventArgs e)
    {
        lblSosSms.HorizontalTextAlignment = TextAlignment.Center;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

    }
    

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
    }



    public override void Localize()
    {
        lblTitlePersonal.Text = Properties.Resources.SosTitlePersonal;
        lblTitlePublic.Text = Properties.Resources.SosTitlePublic;
        lblSosChosen.Text = Properties.Resources.SosChoosenContact;
        
        // A missing setting becomes an empty string, so labels and NumberForShow never receive
        // null.
        var perName = AppSettings.GetStringForKey("sosPerName");
        lblSosPersonPhoneName.Text = perName ?? "";
        var perNum = AppSettings.GetStringForKey("sosPerNum");
        lblSosPersonPhoneNumber.Text = ValidationUtils.NumberForShow(perNum ?? "");
        
        lblPhoneCall.Text = Properties.Resources.Call;
        // Resource strings may hold HTML entities, which are decoded to plain characters for
        // display.
        lblSosSms.Text = WebUtility.HtmlDecode(Properties.Resources.SosSmsHTML);
        
        lblCallCentrumNumber.Text = ValidationUtils.NumberForShow("+420555000111");
        lblCallCentrum.Text = WebUtility.HtmlDecode(Properties.Resources.CallCentrumHTML);

        lblSos112Number.Text = "112";
        lblSos112.Text = Properties.Resources.Sos112;
    }

    
    /// <summary>
    /// The sender must be a Grid, or the cast throws. The grid stays dimmed until any alert is
    /// closed and the delay has passed, then its opacity is reset to 1.
    /// </summary>
    public async Task ClickedPhoneCall(object sender, string number)
    {
        var btn = (Grid)sender;
        btn.Opacity = Properties.Const.BtnPressOpacity;

        // An empty or invalid number, such as when no contact is saved, shows SOSDialogMessage
        // instead of opening the dialer.
        if (ValidationUtils.PhoneNumber(number))
        {
            try
            {
                PhoneDialer.Open(number);
            }
            catch (Exception ex)
            {
                await DisplayAlert(
                    Properties.Resources.Error,
                    Properties.Resources.ErrorGeneric,
                    Properties.Resources.OK);
            }
        }
        else
        {
            await DisplayAlert(
                Properties.Resources.Error,
                Properties.Resources.SOSDialogMessage,
                Properties.Resources.OK);
        }
        
        await Task.Delay(Properties.Const.BtnDelayTime);
        btn.Opacity = 1;
    }

    public async Task ClickedSosSms(object sender, string number)
    {
        var btn = (Grid)sender;
        btn.Opacity = Properties.Const.BtnPressOpacity;
            
        if (ValidationUtils.PhoneNumber(number))
        {
            try
            {
                string locationInfo = "";
                var position = App.Location;
                if (position != null)
                {
                    // Invariant formatting keeps '.' as the decimal separator in the link, even
                    // where the culture uses ','. Six decimals give, for example,
                    // "q=50.087451,14.421254".
                    locationInfo = FormattableString.Invariant($" {Properties.Resources.SosPosition} http://maps.google.com/?q={position.Latitude:0.000000},{position.Longitude:0.000000}");
                }
                else
                {
                    // Without a position the user is told to enable location, and the message is
                    // still composed, just without the link.
                    await DisplayAlert(
                        Properties.Resources.Location,
                        Properties.Resources.LocationEnable,
                        Properties.Resources.OK);
                }
                
                string smsMessage = $"{App.Users.Current.name} {App.Users.Current.surname} {Properties.Resources.SosHelpRequest}{locationInfo}";
                // The recipient is read from settings again; both current callers pass that same
                // setting's value.
                var sosNumber = AppSettings.GetStringForKey("sosPerNum");
                // ComposeAsync opens the SMS app with the text and recipient filled in; the user
                // still sends it.
                await Sms.ComposeAsync(new SmsMessage(smsMessage, new[] { sosNumber }));
            }
            catch (Exception ex)
            {
                await DisplayAlert(
                    Properties.Resources.Error,
                    Properties.Resources.ErrorGeneric,
                    Properties.Resources.OK);
            }
        }
        else
        {
            await DisplayAlert(
                Properties.Resources.Error,
                Properties.Resources.SOSDialogMessage,
                Properties.Resources.OK);
        }
        
        await Task.Delay(Properties.Const.BtnDelayTime);
        btn.Opacity = 1;
    }
}
