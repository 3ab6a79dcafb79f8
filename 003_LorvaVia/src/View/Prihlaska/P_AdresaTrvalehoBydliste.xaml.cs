/*
 * Holds a form page that edits two addresses stored in a shared PrihlaskaPojistence object. Text
 * edits are copied into the model as they happen. A switch either makes the contact address point
 * to the same object as the permanent address or gives it its own copy. The Next button moves on
 * only after FieldValidation passes, and it passes the same object to the next page.
 */
using LorvaVia.CustomRenderers;
using LorvaVia.Model.DtoModel;
using LorvaVia.Properties;
using LorvaVia.Utils;
using LorvaVia.View.Base;
using LorvaVia.View.Base.Interfaces;
using System.Text;

namespace LorvaVia.View.Prihlaska;

public partial class P_AdresaTrvalehoBydliste : BasePage, IPageValidation
{
	/// <summary>
	/// The page writes into this object and passes it on, so edits stay in it after navigation in
	/// either direction.
	/// </summary>
	private readonly PrihlaskaPojistence prihlaska;

    public P_AdresaTrvalehoBydliste(PrihlaskaPojistence prihlaska)
	{
		this.prihlaska = prihlaska;
        // Makes sure both address objects exist before the handlers use them with the ! operator;
        // objects that already exist are kept. The two adresa...DalsiUdaje containers must already
        // be non-null.
        prihlaska.adresaTrvalaDalsiUdaje!.adresa = prihlaska.adresaTrvalaDalsiUdaje!.adresa ?? new();
        prihlaska.adresaKontaktniDalsiUdaje!.adresa = prihlaska.adresaKontaktniDalsiUdaje!.adresa ?? new();
        InitializeComponent();
		InitializeBasePage();
    }

    public override void DefaultValues()
    {
        txtStreet.Text = prihlaska.adresaTrvalaDalsiUdaje?.adresa?.ulice;
        txtDescriptiveNumber.Text = prihlaska.adresaTrvalaDalsiUdaje?.adresa?.cisloPopisneOrientacni;
        txtPostalCode.Text = prihlaska.adresaTrvalaDalsiUdaje?.adresa?.psc;
        txtDistrict.Text = prihlaska.adresaTrvalaDalsiUdaje?.adresa?.obec;

        txtSecondStreet.Text = prihlaska.adresaKontaktniDalsiUdaje?.adresa?.ulice;
        txtSecondDescriptiveNumber.Text = prihlaska.adresaKontaktniDalsiUdaje?.adresa?.cisloPopisneOrientacni;
        txtSecondPostalCode.Text = prihlaska.adresaKontaktniDalsiUdaje?.adresa?.psc;
        txtSecondDistrict.Text = prihlaska.adresaKontaktniDalsiUdaje?.adresa?.obec;

        // The section's visibility and the switch both come from SameAddress, so a page that is
        // opened again shows the choice made earlier.
        SecondAdresssSection.IsVisible = !prihlaska.SameAddress;
        swtSameAddress.IsToggled = prihlaska.SameAddress;
    }

    public override void Localize()
    {
        lblMainAddress.Text = Properties.Resources.MainAddress;
        lblSecondAddress.Text = Properties.Resources.SecondaryAddress;

        // Only the permanent address labels get the required marking, which matches
        // FieldValidation, because it checks only those four fields.
        lblStreet.Text = Common.MakeRequiredLabelString(Properties.Resources.Street);
        lblSecondStreet.Text = Properties.Resources.Street;

        lblDescriptiveNumber.Text = Common.MakeRequiredLabelString(Properties.Resources.DescriptiveNumber);
        lblSecondDescriptiveNumber.Text = Properties.Resources.DescriptiveNumber;

        lblPostalCode.Text = Common.MakeRequiredLabelString(Properties.Resources.PostalCode);
        lblSecondPostalCode.Text = Properties.Resources.PostalCode;

        lblDistrict.Text = Common.MakeRequiredLabelString(Properties.Resources.District);
        lblSecondDistrict.Text = Properties.Resources.District;

        btnNext.Text = Properties.Resources.Next;
        btnPrev.Text = Properties.Resources.Back;
    }

    /// <summary>
    /// All four entries share this handler; comparing the sender picks the single property to
    /// update, and any other sender changes nothing.
    /// </summary>
    private void AdresaCustomEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (sender == txtDescriptiveNumber)
            prihlaska.adresaTrvalaDalsiUdaje!.adresa!.cisloPopisneOrientacni = txtDescriptiveNumber.Text;

        if (sender == txtDistrict)
            prihlaska.adresaTrvalaDalsiUdaje!.adresa!.obec = txtDistrict.Text;

        if (sender == txtPostalCode)
            prihlaska.adresaTrvalaDalsiUdaje!.adresa!.psc = txtPostalCode.Text;

        if (sender == txtStreet)
            prihlaska.adresaTrvalaDalsiUdaje!.adresa!.ulice = txtStreet.Text;
    }

    private async void ButtonNext_Clicked(object sender, EventArgs e)
    {
        if (!await FieldValidation())
            return;

        // Validation has to pass first; the same prihlaska instance is passed on so that the next
        // page continues filling it.
        await Navigation.PushAsync(new P_OstatniUdaje(prihlaska));
    }

    private async void ButtonPrev_Clicked(object sender, EventArgs e)
    {
        // Going back skips validation, and the edits already copied by the TextChanged handlers
        // stay in prihlaska.
        await Navigation.PopAsync();
    }

    /// <summary>
    /// Works like AdresaCustomEntry_TextChanged but for the contact address object.
    /// </summary>
    private void AdresaKorespondencniCustomEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (sender == txtSecondDescriptiveNumber)
            prihlaska.adresaKontaktniDalsiUdaje!.adresa!.cisloPopisneOrientacni = txtSecondDescriptiveNumber.Text;

        if (sender == txtSecondDistrict)
            prihlaska.adresaKontaktniDalsiUdaje!.adresa!.obec = txtSecondDistrict.Text;

        if (sender == txtSecondPostalCode)
            prihlaska.adresaKontaktniDalsiUdaje!.adresa!.psc = txtSecondPostalCode.Text;

        if (sender == txtSecondStreet)
            prihlaska.adresaKontaktniDalsiUdaje!.adresa!.ulice = txtSecondStreet.Text;
    }

    private void swtSameAddress_Toggled(object sender, ToggledEventArgs e)
    {
        // The flag is stored before anything else so that FieldValidation and DefaultValues see
        // the current choice.
        prihlaska.SameAddress = e.Value;

        if (!e.Value)
        {
            SecondAdresssSection.IsVisible = true;
            // Turning the switch off gives the contact address a fresh object holding what its
            // fields show; this also breaks the sharing with the permanent address set when the
            // switch was on.
            prihlaska.adresaKontaktniDalsiUdaje.adresa = new()
            {
                ulice = txtSecondStreet.Text,
                cisloPopisneOrientacni = txtSecondDescriptiveNumber.Text,
                psc = txtSecondPostalCode.Text,
                obec = txtSecondDistrict.Text
            };
            return;
        }

        SecondAdresssSection.IsVisible = false;
        // After this, both properties refer to one object, so edits to the permanent address also
        // appear as the contact address. The second fields keep their text, and turning the switch
        // off copies that text back into a new object.
        prihlaska.adresaKontaktniDalsiUdaje.adresa = prihlaska.adresaTrvalaDalsiUdaje.adresa;
    }

    public async Task<bool> FieldValidation()
    {
        // All messages are collected so that one alert lists every problem at once.
        StringBuilder sb = new();

        // The label text, which Localize marked as required, goes through
        // Common.MakeNonRequiredLabelString before it is put into the message.
        if (string.IsNullOrEmpty(txtStreet.Text))
            sb.AppendLine(string.Format(Properties.Resources.InvalidFieldFormat, Common.MakeNonRequiredLabelString(lblStreet.Text)));

        if (string.IsNullOrEmpty(txtDescriptiveNumber.Text))
            sb.AppendLine(string.Format(Properties.Resources.InvalidFieldFormat, Common.MakeNonRequiredLabelString(lblDescriptiveNumber.Text)));

        if (string.IsNullOrEmpty(txtPostalCode.Text))
            sb.AppendLine(string.Format(Properties.Resources.InvalidFieldFormat, Common.MakeNonRequiredLabelString(lblPostalCode.Text)));
        
        // This runs only for non-empty text, so an empty code gets only the missing-field message.
        // Only the length is checked: "1234" or "123456" fails, and any five characters pass.
        if (!string.IsNullOrEmpty(txtPostalCode.Text) && txtPostalCode.Text.Length != 5)
            sb.AppendLine(string.Format(Properties.Resources.InvalidFieldValue, Common.MakeNonRequiredLabelString(lblPostalCode.Text)));

        if (string.IsNullOrEmpty(txtDistrict.Text))
            sb.AppendLine(string.Format(Properties.Resources.InvalidFieldFormat, Common.MakeNonRequiredLabelString(lblDistrict.Text)));
            
        // Links the two addresses again whether or not validation fails, so the model matches the
        // switch before the page moves on.
        if (prihlaska.SameAddress)
        {
            prihlaska.adresaKontaktniDalsiUdaje!.adresa = prihlaska.adresaTrvalaDalsiUdaje!.adresa!;
        }

        // Any appended line makes the text non-empty; returning false stops ButtonNext_Clicked
        // from navigating.
        if (!string.IsNullOrEmpty(sb.ToString()))
        {
            await DisplayAlert(Properties.Resources.Error, sb.ToString(), Properties.Resources.OK);
            return false;
        }

        return true;
    }
}
