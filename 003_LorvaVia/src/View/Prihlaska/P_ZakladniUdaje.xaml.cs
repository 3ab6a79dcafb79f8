/*
 * Binds the basic identification step of an application form to a shared PrihlaskaPojistence
 * object, which is passed in and then handed on unchanged to the next page. DefaultValues fills
 * the controls from that object and writes the date and gender back, so the model matches what is
 * shown. After that, each text, date or picker change is written straight into the same object.
 * The Next button runs FieldValidation and only navigates when every required field is filled.
 */
using System.Text;

using Microsoft.Maui.Controls;

using LorvaVia.CustomRenderers;
using LorvaVia.Extensions;
using LorvaVia.Model.DtoModel;
using LorvaVia.View.Base;
using LorvaVia.View.Base.Interfaces;

namespace LorvaVia.View.Prihlaska
{
	public partial class P_ZakladniUdaje : BasePage, IPageValidation
	{
		private readonly PrihlaskaPojistence prihlaska;

		/// <summary>
		/// Display texts for the picker; the item at index i corresponds to the code at index i in
		/// GenderListValues, and index 0 is the placeholder.
		/// </summary>
		private readonly List<string> GenderList = new()
		{
			"Vyberte",
			"Muž",
			"Žena",
		};

		/// <summary>
		/// Codes stored in the model; the placeholder maps to an empty string.
		/// </summary>
		private readonly List<string> GenderListValues = new()
		{
			"",
			"MUZ",
			"ZENA",
		};

		public P_ZakladniUdaje(PrihlaskaPojistence prihlaska)
		{
			this.prihlaska = prihlaska;

			InitializeComponent();
			InitializeBasePage();
		}

		/// <summary>
		/// Nastaví defaultni hodnoty
		/// </summary>
		public override void DefaultValues()
		{
			txtFirstName.Text = prihlaska.zakladniIdentifikace.jmeno;
			txtInsuranceNumber.Text = prihlaska.zakladniIdentifikace.cisloPojistence;
			txtLastName.Text = prihlaska.zakladniIdentifikace.prijmeni;

			// A missing birth date falls back to today.
			birthDate.Date = prihlaska.BirthDate != null ? (DateTime)prihlaska.BirthDate : DateTime.Now;
			// The chosen date is written back so the model holds a value even if the user never
			// touches the picker.
			prihlaska.BirthDate = birthDate.Date;
			prihlaska.zakladniIdentifikace.datumNarozeni = birthDate.Date.ToPrihlaskaString();

			genderPicker.ItemsSource = GenderList;
			// Maps the stored code to a list position, e.g. "ZENA" gives 2 and "Žena" is selected;
			// an unknown code gives -1.
			int genderIndex = prihlaska.adresaTrvalaDalsiUdaje.pohlavi != null ? GenderListValues.IndexOf(prihlaska.adresaTrvalaDalsiUdaje.pohlavi) : -1;
			// Null or unknown codes select the placeholder.
			genderPicker.SelectedItem = genderIndex >= 0 ? GenderList[genderIndex] : GenderList.First();
			// Invoked by hand so the model's code is reset to match the selection, e.g. an unknown
			// code becomes "".
			genderPicker_SelectedIndexChanged(genderPicker, new EventArgs());
		}

		/// <summary>
		/// Inicializace textu pro rozhrani
		/// </summary>
		public override void Localize()
		{
			lblTitle.Text = Properties.Resources.PersonalInfo;
			lblGender.Text = Utils.Common.MakeRequiredLabelString(Properties.Resources.Gender);
			lblFirstName.Text = Utils.Common.MakeRequiredLabelString(Properties.Resources.FirstName);
			lblInsuranceNumber.Text = Utils.Common.MakeRequiredLabelString(Properties.Resources.InsuranceNumber + " (" + Properties.Resources.PersonalIdentificationNumber + ")");
			lblLastName.Text = Utils.Common.MakeRequiredLabelString(Properties.Resources.LastName);
			lblBirthDate.Text = Utils.Common.MakeRequiredLabelString(Properties.Resources.BirthDate);
			btnNext.Text = Properties.Resources.Next;
		}

		/// <summary>
		/// Událost pro změnu textu v souvisejících polích prihlášky
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UdajeCustomEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			// One handler serves all three entries; the sender is compared by reference to decide
			// which model field to update.
			CustomEntry entry = (CustomEntry)sender;

			if (entry == txtFirstName)
				prihlaska.zakladniIdentifikace.jmeno = txtFirstName.Text;

			if (entry == txtLastName)
				prihlaska.zakladniIdentifikace.prijmeni = txtLastName.Text;

			if (entry == txtInsuranceNumber)
				prihlaska.zakladniIdentifikace.cisloPojistence = txtInsuranceNumber.Text;
		}

		/// <summary>
		/// Událost pro změnu data v souvisejících polích prihlášky
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UdajeCustomEntry_DateSelected(object sender, DateChangedEventArgs e)
		{
			// Both the DateTime and its formatted string form are kept in step.
			prihlaska.BirthDate = e.NewDate;
			prihlaska.zakladniIdentifikace.datumNarozeni = e.NewDate.ToPrihlaskaString();
		}

		/// <summary>
		/// Kliknutí na tlačítko Pokračovat
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private async void ButtonNext_Clicked(object sender, EventArgs e)
		{
			if (!await FieldValidation())
				return;

			// The same application object goes to the next page, so its later edits add to this
			// data.
			await Navigation.PushAsync(new P_AdresaTrvalehoBydliste(prihlaska));
		}

		/// <summary>
		/// Změna dat pro vybraný pohlaví
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void genderPicker_SelectedIndexChanged(object sender, EventArgs e)
		{
			CustomPicker picker = (CustomPicker)sender;
			// The picker index selects the code at the same position in the parallel list.
			prihlaska.adresaTrvalaDalsiUdaje.pohlavi = GenderListValues[picker.SelectedIndex];
		}

		/// <summary>
		/// Validace zadaných dat
		/// </summary>
		public async Task<bool> FieldValidation()
		{
			StringBuilder sbMessage = new();

			if (string.IsNullOrEmpty(txtFirstName.Text))
				sbMessage.AppendLine(string.Format(Properties.Resources.InvalidFieldFormat, Utils.Common.MakeNonRequiredLabelString(lblFirstName.Text)));

			if (string.IsNullOrEmpty(txtLastName.Text))
				sbMessage.AppendLine(string.Format(Properties.Resources.InvalidFieldFormat, Utils.Common.MakeNonRequiredLabelString(lblLastName.Text)));

			if (string.IsNullOrEmpty(txtInsuranceNumber.Text))
				sbMessage.AppendLine(string.Format(Properties.Resources.InvalidFieldFormat, Utils.Common.MakeNonRequiredLabelString(lblInsuranceNumber.Text)));

			// Index 0 is the placeholder, so it counts as no gender chosen.
			if (genderPicker.SelectedIndex == 0)
				sbMessage.AppendLine(string.Format(Properties.Resources.InvalidFieldFormat, Utils.Common.MakeNonRequiredLabelString(lblGender.Text)));

			// Messages accumulate so every empty field is reported in one alert.
			if (!string.IsNullOrEmpty(sbMessage.ToString()))
			{
				await DisplayAlert(Properties.Resources.Error, sbMessage.ToString(), Properties.Resources.OK);
				return false;
			}

			return true;
		}
	}
}
