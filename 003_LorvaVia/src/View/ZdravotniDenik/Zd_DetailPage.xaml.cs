/*
 * Edits one diary entry (DenikUdalost). The page opens with a record key to edit that row, or with
 * none to create a new one. It fills the name, note, date and time controls from the stored row
 * and colours the date and time red when they lie in the past. Saving first applies any state
 * picked in the two radio buttons, then copies the controls back into the row, adds it to the
 * device calendar when that setting is on, and inserts or updates it. Deleting removes the
 * calendar entry and then the row, and both actions close the page when it sits on the modal
 * stack.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.AppCenter.Crashes;

using LorvaVia.Services;
using LorvaVia.Properties;
using LorvaVia.Extensions;
using LorvaVia.Model.DBModel;
using LorvaVia.View.Base;

namespace LorvaVia.View.ZdravotniDenik;

public partial class Zd_DetailPage : BasePage
{
    #region * Vars

    /// <summary>
    /// Key of the edited row; null means a new record, and Btn_Clicked then chooses Insert over
    /// Update.
    /// </summary>
    private string _guid;

    #endregion

    #region * Konstruktor

    public Zd_DetailPage(string guid = null)
    {
        _guid = guid;

        InitializeComponent();
        InitializeBasePage();
        // OnViewAppear runs last because it writes straight into the named controls, which exist
        // only after InitializeComponent.
        OnViewAppear();
    }
    /// <summary>
    /// Drops focus from both text entries; it is called before saving or deleting and when going
    /// back.
    /// </summary>
    private void UnfocusEntries()
    {
        if (zdName.IsFocused) zdName.Unfocus();
        if (zdPoznamka.IsFocused) zdPoznamka.Unfocus();
    }

    #endregion

    #region * OnCreate

    public override void Localize()
    {
        Title = Properties.Resources.HealthDiary;

        datePicker.Format = "dd.MM.yyyy";
        // Day.month.year with a 24-hour clock, so an afternoon time shows as 14:30.
        timePicker.Format = "HH:mm";
    }
    public override void DefaultValues()
    {
        zdName.Text = "";
        zdPoznamka.Text = "";
        datePicker.Date = DateTime.Now;
        // Defaults to the current hour with the minutes cut off, so at 14:47 the picker shows
        // 14:00.
        timePicker.Time = new TimeSpan(DateTime.Now.Hour, 0, 0);
    }

    private void OnViewAppear()
    {
        // When no stored row comes back, as for a new record, the else branch hides the state
        // controls and the delete button.
        DenikUdalost item = App.DB.ConnMain.Find<DenikUdalost>(_guid);

        if (item != null)
        {
            zdName.Text = item.Nazev;
            zdPoznamka.Text = item.Poznamka;
            // The stored offset is converted to device-local time before it is split across the
            // two pickers.
            datePicker.Date = item.Datum.LocalDateTime; 
            timePicker.Time = item.Datum.LocalDateTime.TimeOfDay;

            // Runs after the pickers are filled, so the colours match the loaded value.
            CheckExpiration();

            partChangeState.IsVisible = true;
            btnDelete.IsVisible = true;

            // The two radio buttons always offer the two states other than the current one.
            // EventChangeState maps their captions back to a state, so the captions must be
            // exactly the titles in TitleEUdalostStav.
            switch (item.Stav)
            {
                case (int)Const.EUdalostStav.Aktualni:
                    {
                        rbChangeState_One.Content = Const.TitleEUdalostStav[Const.EUdalostStav.Absolvovane];
                        rbChangeState_Two.Content = Const.TitleEUdalostStav[Const.EUdalostStav.Odmitnute];
                        break;
                    }
                case (int)Const.EUdalostStav.Absolvovane:
                    {
                        rbChangeState_One.Content = Const.TitleEUdalostStav[Const.EUdalostStav.Aktualni];
                        rbChangeState_Two.Content = Const.TitleEUdalostStav[Const.EUdalostStav.Odmitnute];
                        break;
                    }
                case (int)Const.EUdalostStav.Odmitnute:
                    {
                        rbChangeState_One.Content = Const.TitleEUdalostStav[Const.EUdalostStav.Aktualni];
                        rbChangeState_Two.Content = Const.TitleEUdalostStav[Const.EUdalostStav.Absolvovane];
                        break;
                    }
            }
        }
        else
        {
            partChangeState.IsVisible = false;
            btnDelete.IsVisible = false;
        }
    }
    /// <summary>
    /// A day before today turns both pickers red. Today with a time already gone turns only the
    /// time red: at 10:00 a time of 09:30 is red while the date stays black. Anything later stays
    /// black.
    /// </summary>
    private void CheckExpiration()
    {
        if (datePicker.Date.Date.CompareTo(DateTime.Now.Date) < 0)
        {
            datePicker.TextColor = Color.FromArgb(Properties.Resources.RedColor);
            timePicker.TextColor = Color.FromArgb(Properties.Resources.RedColor);
        }
        else if (datePicker.Date.Date.CompareTo(DateTime.Now.Date) == 0 && timePicker.Time.CompareTo(DateTime.Now.TimeOfDay) < 0)
        {
            datePicker.TextColor = Color.FromArgb("#000000");
            timePicker.TextColor = Color.FromArgb(Properties.Resources.RedColor);
        }
        else
        {
            datePicker.TextColor = Color.FromArgb("#000000");
            timePicker.TextColor = Color.FromArgb("#000000");
        }
    }

    #endregion

    #region * Events

    /// <summary>
    /// Recolours whenever the user changes either picker.
    /// </summary>
    private void DatePicker_ChangeDate(object sender, DateChangedEventArgs e)
    {
        CheckExpiration();
    }
    private void TimePicker_ChangeTime(object sender, CustomRenderers.TimeChangedEventArgs e)
    {
        CheckExpiration();
    }

    private async void Btn_Clicked(object sender, EventArgs e)
    {
        UnfocusEntries();

        if (sender == saveBtn)
        {
            // Applies a state picked in the radio buttons; it returns at once when neither button
            // is checked.
            EventChangeState();

            DenikUdalost denikItem;

            if (_guid == null)
            {
                denikItem = new DenikUdalost();
            }
            else
            {
                // Reloads the stored row rather than reusing an earlier copy; UpdateItem then
                // overwrites its name, note and date from the controls.
                denikItem = App.DB.ConnMain.Find<DenikUdalost>(_guid);
            }

            denikItem = UpdateItem(denikItem);

            // Only a current event goes to the calendar; a done or refused one has just left it.
            if ("calExpEvent".IsSettingsTrue() && denikItem.Stav == (int)Const.EUdalostStav.Aktualni)
            {
                // The calendar id returned is kept on the row and written by the Insert or Update
                // below.
                denikItem.EventID = Microsoft.Maui.Controls.DependencyService.Get<DependencyService.ICalendar>().AddAppointment(denikItem);
            }

            if (_guid == null)
            {
                App.DB.ConnMain.Insert(denikItem);
            }
            else
            {
                App.DB.ConnMain.Update(denikItem);
            }
        }
        // Deleting works only for an existing record.
        if (sender == btnDelete && !string.IsNullOrEmpty(_guid))
        {
            DenikUdalost denikItem = App.DB.ConnMain.Find<DenikUdalost>(_guid);

            if ("calExpEvent".IsSettingsTrue())
            {
                // The calendar entry is removed first, while the row is still at hand for
                // DeleteAppointment.
                await Microsoft.Maui.Controls.DependencyService.Get<DependencyService.ICalendar>().DeleteAppointment(denikItem);
            }

            // A failing database delete is reported to App Center crash tracking, and the page
            // still closes.
            try
            {
                App.DB.ConnMain.Delete(denikItem);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        // Runs after either action, and also when the sender is neither button.
        if (Navigation.ModalStack.Count > 0) await Navigation.PopModalAsync();
    }

    /// <summary>
    /// Turns the checked button's caption back into a state by searching TitleEUdalostStav for an
    /// equal title, then writes that state to the stored row. For a current entry the first button
    /// shows the Absolvovane title, so checking it gives Absolvovane. The calendar entry is then
    /// removed when export is on, EventID is cleared and the row is saved. Any exception is shown
    /// as an error alert.
    /// </summary>
    private async void EventChangeState()
    {
        try
        {
            if (!rbChangeState_One.IsChecked && !rbChangeState_Two.IsChecked) return;

            Const.EUdalostStav newState = rbChangeState_One.IsChecked
                ? Const.TitleEUdalostStav.FirstOrDefault(x => x.Value.Equals(rbChangeState_One.Content)).Key
                : Const.TitleEUdalostStav.FirstOrDefault(x => x.Value.Equals(rbChangeState_Two.Content)).Key;

            DenikUdalost denikItem = App.DB.ConnMain.Find<DenikUdalost>(_guid);

            // ****** dle zvoleneho stavu se zmeni stav a aktualizuje se udalost ******
            // Pokud je novy stav Aktualni, pak se aktualizuje udalost a pripadne se vytvori udalost v kalendari
            // Pokud je novy stav Absolvováno, pak se odstrani udalost a zmeni stav udalosti
            // Pokud je novy stav Odmitnuto, pak se odstrani udalost a zmeni stav udalosti
            // ***********************************************************************

            // Aktualni
            if (newState.Equals(Const.EUdalostStav.Aktualni))
            {
                denikItem = UpdateItem(denikItem);
                denikItem.Stav = (int)Const.EUdalostStav.Aktualni;
                // The row is saved both before and after the calendar call, so the second Update
                // also stores the new EventID.
                App.DB.ConnMain.Update(denikItem);

                if ("calExpEvent".IsSettingsTrue())
                {
                    denikItem.EventID = Microsoft.Maui.Controls.DependencyService.Get<DependencyService.ICalendar>().AddAppointment(denikItem);
                }

                App.DB.ConnMain.Update(denikItem);
            }
            // Absolvováno
            if (newState.Equals(Const.EUdalostStav.Absolvovane))
            {
                if ("calExpEvent".IsSettingsTrue())
                {
                    await Microsoft.Maui.Controls.DependencyService.Get<DependencyService.ICalendar>().DeleteAppointment(denikItem);
                }

                // The row stops pointing at a calendar entry once it is no longer current.
                denikItem.EventID = null;
                denikItem = UpdateItem(denikItem);
                denikItem.Stav = (int)Const.EUdalostStav.Absolvovane;
                App.DB.ConnMain.Update(denikItem);
            }
            // Odmítnuto
            if (newState.Equals(Const.EUdalostStav.Odmitnute))
            {
                if ("calExpEvent".IsSettingsTrue())
                {
                    await Microsoft.Maui.Controls.DependencyService.Get<DependencyService.ICalendar>().DeleteAppointment(denikItem);
                }

                // Same steps as the Absolvovane branch, ending in the refused state.
                denikItem.EventID = null;
                denikItem = UpdateItem(denikItem);
                denikItem.Stav = (int)Const.EUdalostStav.Odmitnute;
                App.DB.ConnMain.Update(denikItem);
            }
        }
        catch (Exception)
        {
            await DisplayAlert(Properties.Resources.Error, Properties.Resources.ErrorLoading, Properties.Resources.OK);
        }
    }

    #endregion

    protected override bool OnBackButtonPressed()
    {
        UnfocusEntries();

        // The entries lose focus before the normal back handling, whose result is returned
        // unchanged.
        return base.OnBackButtonPressed();
    }

    /// <summary>
    /// Copies the controls into the given row and returns the same instance. A Stav of -1 becomes
    /// Aktualni, and any other value is kept.
    /// </summary>
    private DenikUdalost UpdateItem(DenikUdalost item)
    {
        item.Nazev = zdName.Text;
        item.Poznamka = zdPoznamka.Text;

        item.Stav = item.Stav == -1 ? (int)Const.EUdalostStav.Aktualni : item.Stav;

        // Joins the picked year, month and day with the picked hours, minutes and seconds. The UTC
        // offset is the local one in effect on the picked day, so a day after a daylight-saving
        // switch gets that day's offset rather than today's.
        item.Datum = new DateTimeOffset(datePicker.Date.Year, datePicker.Date.Month, datePicker.Date.Day,
                                         timePicker.Time.Hours, timePicker.Time.Minutes, timePicker.Time.Seconds,
                                         TimeZoneInfo.Local.GetUtcOffset(datePicker.Date));

        return item;
    }

}
