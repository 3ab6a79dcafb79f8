/*
 * Collects a legal representative's name, birth date and insurance number for the application
 * object passed in, writing each edit straight into its zakonnyZastupce record. Entry and date
 * events update that record, recreating it first if it was cleared. The insured person's age
 * decides whether labels show as required and whether the fields must be filled before moving on.
 * Next either clears the record when both names are blank or validates the fields, then pushes
 * P_SouhlasSGDPR with the same application; Back only pops the page.
 */
using System.Text;
using LorvaVia.CustomRenderers;
using LorvaVia.Extensions;
using LorvaVia.Model;
using LorvaVia.Model.DtoModel;
using LorvaVia.Properties;
using LorvaVia.Utils;
using LorvaVia.View.Base;

namespace LorvaVia.View.Prihlaska;

public partial class P_ZakonnyZastupce : BasePage
{
    /// <summary>
    /// The same object is handed to P_SouhlasSGDPR, so edits made here carry forward.
    /// </summary>
    readonly PrihlaskaPojistence prihlaska;

    public P_ZakonnyZastupce(PrihlaskaPojistence prihlaska)
    {
        this.prihlaska = prihlaska;
        // Makes sure the record exists before any event handler writes into it.
        this.prihlaska.zakonnyZastupce = this.prihlaska.zakonnyZastupce ?? new ZakonnyZastupce();

        InitializeComponent();
        InitializeBasePage();
    }

    public override void DefaultValues()
    {
        if (prihlaska.zakonnyZastupce != null)
        {
            txtFirstName.Text = prihlaska.zakonnyZastupce.jmeno;
            txtLastName.Text = prihlaska.zakonnyZastupce.prijmeni;
            // DateTime.MinValue means no date has been stored yet, so the picker shows today; the
            // model only changes once the user picks a date.
            birthDate.Date = prihlaska.BirthDateLeagalRepresentative == DateTime.MinValue ? DateTime.Now : prihlaska.BirthDateLeagalRepresentative;
            txtInsuranceNumber.Text = prihlaska.zakonnyZastupce.cisloPojistence;
        }
    }

    public override void Localize()
    {
        // Labels are marked required only when a birth date is known and gives an age under 18; an
        // unknown birth date gives the plain labels.
        if (prihlaska.BirthDate != null && CalculateAge(prihlaska.BirthDate.Value, DateTime.Now) < 18)
        {
            lblTitle.Text = Common.MakeRequiredLabelString(Properties.Resources.LegalRepresentative);
            lblInsuranceNumber.Text = Common.MakeRequiredLabelString(Properties.Resources.InsuranceNumber + " (" + Properties.Resources.PersonalIdentificationNumber + ")");
            lblFirstName.Text = Common.MakeRequiredLabelString(Properties.Resources.FirstName);
            lblLastName.Text = Common.MakeRequiredLabelString(Properties.Resources.LastName);
            lblBirthDate.Text = Common.MakeRequiredLabelString(Properties.Resources.BirthDate);
        }
        else
        {
            lblTitle.Text = Properties.Resources.LegalRepresentative;
            lblInsuranceNumber.Text = Properties.Resources.InsuranceNumber + " (" + Properties.Resources.PersonalIdentificationNumber + ")";
            lblFirstName.Text = Properties.Resources.FirstName;
            lblLastName.Text = Properties.Resources.LastName;
            lblBirthDate.Text = Properties.Resources.BirthDate;
        }

        btnNext.Text = Properties.Resources.Next;
        btnPrev.Text = Properties.Resources.Back;
    }

    /// <summary>
    /// Subtracts one when this year's birthday has not yet come, e.g. born on day 15 of month 6 and
    /// now day 14 of month 6: a year difference of 18 gives 17.
    /// </summary>
    public int CalculateAge(DateTime birthDate, DateTime now)
    {
        int age = now.Year - birthDate.Year;
        if (now.Month < birthDate.Month || (now.Month == birthDate.Month && now.Day < birthDate.Day))
            age--;

        return age;
    }

    void ZakonnyZastupceCustomEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Next can set zakonnyZastupce to null when both names are blank, so editing again
        // recreates it here before writing.
        InitZakonnyZastupce();

        var entry = (CustomEntry)sender;
        if (entry == txtFirstName)
            prihlaska.zakonnyZastupce.jmeno = txtFirstName.Text;
        if (entry == txtLastName)
            prihlaska.zakonnyZastupce.prijmeni = txtLastName.Text;
        if (entry == txtInsuranceNumber)
            prihlaska.zakonnyZastupce.cisloPojistence = txtInsuranceNumber.Text;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Runs on every appearance, so the required marks follow the current prihlaska.BirthDate.
        Localize();
    }

    void ZakonnyZastupceCustomEntry_DateSelected(object sender, DateChangedEventArgs e)
    {
        InitZakonnyZastupce();

        // A null date is stored as default(DateTime), which is DateTime.MinValue and which
        // DefaultValues treats as unset.
        prihlaska.BirthDateLeagalRepresentative = e.NewDate ?? default;
        prihlaska.zakonnyZastupce.datumNarozeni = e.NewDate.ToPrihlaskaString();

    }

    void InitZakonnyZastupce()
    {
        if (prihlaska.zakonnyZastupce == null)
            prihlaska.zakonnyZastupce = prihlaska.zakonnyZastupce ?? new ZakonnyZastupce();
    }

    async void ButtonPrev_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }

    async void ButtonNext_Clicked(object sender, EventArgs e)
    {
        // Both names blank means no representative is sent, even if an insurance number was typed.
        if (string.IsNullOrWhiteSpace(txtLastName.Text) && string.IsNullOrWhiteSpace(txtFirstName.Text))
        {
            prihlaska.zakonnyZastupce = null;
        }

        // Validation runs when any field holds text or the insured person is known to be under 18
        // (as for the required labels, an unknown birth date does not count). Because of
        // the short-circuit, FieldValidation and its alert only happen in those cases; an adult
        // with an empty form moves on without checks.
        if ((!string.IsNullOrWhiteSpace(txtLastName.Text) ||
            !string.IsNullOrWhiteSpace(txtFirstName.Text) ||
            !string.IsNullOrWhiteSpace(txtInsuranceNumber.Text)
            || (prihlaska.BirthDate != null && CalculateAge(prihlaska.BirthDate.Value, DateTime.Now) < 18)) && !await FieldValidation())
        {
            return;
        }

        await Navigation.PushAsync(new P_SouhlasSGDPR(prihlaska));
    }

    public async Task<bool> FieldValidation()
    {
        StringBuilder sb = new StringBuilder();
        // IsNullOrEmpty lets whitespace-only text pass here, unlike the IsNullOrWhiteSpace checks
        // in ButtonNext_Clicked; the birth date is not checked.
        if (string.IsNullOrEmpty(txtFirstName.Text))
        {
            sb.AppendLine(string.Format(Properties.Resources.InvalidFieldFormat, Common.MakeNonRequiredLabelString(lblFirstName.Text)));
        }

        if (string.IsNullOrEmpty(txtLastName.Text))
        {
            sb.AppendLine(string.Format(Properties.Resources.InvalidFieldFormat, Common.MakeNonRequiredLabelString(lblLastName.Text)));
        }

        if (string.IsNullOrEmpty(txtInsuranceNumber.Text))
        {
            sb.AppendLine(string.Format(Properties.Resources.InvalidFieldFormat, Common.MakeNonRequiredLabelString(lblInsuranceNumber.Text)));
        }

        // Each missing field adds one line, and all of them appear together in a single alert.
        if (!string.IsNullOrEmpty(sb.ToString()))
        {
            await DisplayAlert(Properties.Resources.Error, sb.ToString(), Properties.Resources.OK);
            return false;
        }

        return true;
    }
}
