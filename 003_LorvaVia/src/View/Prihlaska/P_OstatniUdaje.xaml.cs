/*
 * Edits the applicant's phone, email and previous health insurer on the form object passed to the
 * constructor. Entry edits and the picker selection write straight into that object, so it changes
 * as the user types rather than when Next is pressed. DefaultValues fills the controls from the
 * object and runs the picker handler once, so the stored insurer name matches the selected code.
 * Next runs FieldValidation and, only if it passes, pushes P_ZakonnyZastupce with the same
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using LorvaVia.Model.DtoModel;
using LorvaVia.Utils;
using LorvaVia.View.Base;
using LorvaVia.View.Base.Interfaces;

namespace LorvaVia.View.Prihlaska;

public partial class P_OstatniUdaje : BasePage, IPageValidation
{
    private readonly PrihlaskaPojistence prihlaska;
    public P_OstatniUdaje(PrihlaskaPojistence prihlaska)
    {
        this.prihlaska = prihlaska;
        InitializeComponent();
        InitializeBasePage();
    }

    private readonly List<string> HealthInsuranceCodeList = new()
    {
        "Vyberte",
        "111 - Všeobecná (VZP ČR)",
        "201 - Vojenská (VoZP ČR)",
        "205 - Průmyslová (ČPZP)",
        "207 - Oborová (OZP)",
        "209 - Zaměst. pojišť. Škoda (ZPŠ)",
        "211 - Ministerstva vnitra ČR (ZP MVČR)",
        "213 - Revírní bratrská (RBP)",
        "Narození"
    };
    /// <summary>
    /// Parallel to HealthInsuranceCodeList: index i here is the code for label i. 0 pairs with the
    /// "Vyberte" placeholder and 100 with "Narození", so both lists must be reordered together.
    /// </summary>
    private readonly List<int> HealthInsuranceIntList = new()
    {
        0,
        111,
        201,
        205,
        207,
        209,
        211,
        213,
        100
    };

    public override void DefaultValues()
    {
        pickerHealthInsuranceCode.ItemsSource = HealthInsuranceCodeList;
        txtPhoneNumber.Text = prihlaska.adresaKontaktniDalsiUdaje.telefon;
        txtEmail.Text = prihlaska.adresaKontaktniDalsiUdaje.email;

        // Maps the stored code to its label by position, e.g. kod 207 gives index 4 and "207 -
        // Oborová (OZP)". The stored code must be one of the listed values.
        pickerHealthInsuranceCode.SelectedItem = HealthInsuranceCodeList[HealthInsuranceIntList.IndexOf(prihlaska.dosavadniPojistovna.kod)]
            ?? HealthInsuranceCodeList.First();
        // Runs the handler directly so nazev is derived from the shown selection in the same way
        // as a user choice.
        pickerHealthInsuranceCode_SelectedIndexChanged(pickerHealthInsuranceCode, new());
    }

    public override void Localize()
    {
        lblTitle.Text = Properties.Resources.OtherInfo;

        lblPhoneNumber.Text = Common.MakeRequiredLabelString(Properties.Resources.PhoneNumber);
        lblHealthInsuranceCode.Text = Common.MakeRequiredLabelString(Properties.Resources.HealthInsuranceCode);
        lblEmail.Text = Properties.Resources.Email;

        btnNext.Text = Properties.Resources.Next;
        btnPrev.Text = Properties.Resources.Back;
    }

    private void OstatniCustomEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Assumes the handler is attached only to CustomEntry controls; the checks below compare
        // references to tell the two fields apart.
        var entry = (CustomRenderers.CustomEntry)sender;
        if (entry == txtPhoneNumber)
        {
            prihlaska.adresaKontaktniDalsiUdaje.telefon = txtPhoneNumber.Text;
        }
        if (entry == txtEmail)
        {
            prihlaska.adresaKontaktniDalsiUdaje.email = txtEmail.Text;
        }
    }

    private async void ButtonNext_Clicked(object sender, EventArgs e)
    {
        if (!await FieldValidation())
        { return; }
        await Navigation.PushAsync(new P_ZakonnyZastupce(prihlaska));
    }

    private async void ButtonPrev_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }

    //Validate field based on provided regex
    private string ValidateField(string fieldValue, string regexPattern)
    {
        // Returns the value only when it is non-blank and the pattern matches somewhere in it;
        // otherwise it returns null.
        var regex = new Regex(regexPattern);

        if (!string.IsNullOrWhiteSpace(fieldValue) && regex.IsMatch(fieldValue))
            return fieldValue;

        return null;
    }

    private void pickerHealthInsuranceCode_SelectedIndexChanged(object sender, EventArgs e)
    {
        var picker = (CustomRenderers.CustomPicker)sender;
        prihlaska.dosavadniPojistovna.kod = HealthInsuranceIntList[picker.SelectedIndex];
        // The name is the text after the first hyphen, trimmed: "211 - Ministerstva vnitra ČR (ZP
        // MVČR)" becomes "Ministerstva vnitra ČR (ZP MVČR)". Hyphenless entries such as "Narození"
        // are stored whole.
        if (HealthInsuranceCodeList[picker.SelectedIndex].Split('-').Length > 1)
        {
            prihlaska.dosavadniPojistovna.nazev = HealthInsuranceCodeList[picker.SelectedIndex].Split('-')[1].Trim();
        }
        else
        {
            prihlaska.dosavadniPojistovna.nazev = HealthInsuranceCodeList[picker.SelectedIndex];
        }
    }

    public async Task<bool> FieldValidation()
    {
        var errorMessage = new System.Text.StringBuilder();

        // Index 0 is the placeholder, so it counts as no insurer chosen. Email is optional and is
        // not checked.
        if (pickerHealthInsuranceCode.SelectedIndex == 0)
        { errorMessage.AppendLine(string.Format(Properties.Resources.InvalidFieldFormat, Common.MakeNonRequiredLabelString(lblHealthInsuranceCode.Text))); }

        if (string.IsNullOrWhiteSpace(txtPhoneNumber.Text))
        { errorMessage.AppendLine(string.Format(Properties.Resources.InvalidFieldFormat, Common.MakeNonRequiredLabelString(lblPhoneNumber.Text))); }

        // All failures are collected into one alert, and returning false stops Next from
        // navigating.
        if (!string.IsNullOrEmpty(errorMessage.ToString()))
        {
            await DisplayAlert(Properties.Resources.Error, errorMessage.ToString(), Properties.Resources.OK);
            return false;
        }

        return true;
    }
}
