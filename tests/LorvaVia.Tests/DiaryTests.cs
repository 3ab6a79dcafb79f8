/*
 * Drives the health-diary pages on the phone and checks both the screen and the DenikUdalost rows
 * read from the app's main database connection. The list has one tab per event state, titled from
 * Const.TitleEUdalostStav. Events are added, edited, moved between states and deleted through a
 * modal detail form. Each test then compares the table. A fresh phone starts with two sample
 * events under the current state. While calendar export is on, the request log records the
 * calendar adds and deletes that follow an event's state.
 */
using LorvaVia.Model.DBModel;
using LorvaVia.Properties;
using Xunit;
using Res = LorvaVia.Properties.Resources;

namespace LorvaVia.Tests;

public class DiaryTests : PhoneTest
{
    /// <summary>
    /// The sample event that the tests open, edit, move and delete.
    /// </summary>
    const string Zubar = "VZOR události - Zubař";
    static readonly string Current = Const.TitleEUdalostStav[Const.EUdalostStav.Aktualni];
    static readonly string Done = Const.TitleEUdalostStav[Const.EUdalostStav.Absolvovane];
    static readonly string Refused = Const.TitleEUdalostStav[Const.EUdalostStav.Odmitnute];

    /// <summary>
    /// Both helpers read the table through Phone.Run after each action. Row throws unless exactly
    /// one row has the name, so a duplicate made by an edit also fails the test.
    /// </summary>
    List<DenikUdalost> Rows() => Phone.Run(() => App.DB.ConnMain.Table<DenikUdalost>().ToList());
    DenikUdalost Row(string name) => Rows().Single(r => r.Nazev == name);

    /// <summary>Opens the diary from its tile on a fresh phone.</summary>
    void OpenDiary()
    {
        StartPastDialogs();
        Phone.Tap("btnZdravotniDenik");
        Assert.Equal(Current, Phone.Screen.Title);
    }

    /// <summary>The text colour of a date or time picker in the open event form.</summary>
    Color PickerColour(string name) => Phone.Run(() =>
        ((ITextStyle)((NavigationPage)Phone.Window.Navigation.ModalStack.Last()).CurrentPage.FindByName(name)).TextColor);

    /// <summary>
    /// Starts from the list's add button and saves the form. The date is typed as day.month.year
    /// and the time as hours:minutes, matching the stored value checked below.
    /// </summary>
    void AddEvent(string name, string note, string date, string time)
    {
        Phone.Tap("btnAdd");
        Phone.Type("zdName", name);
        Phone.Type("zdPoznamka", note);
        Phone.Type("datePicker", date);
        Phone.Type("timePicker", time);
        Phone.Tap("saveBtn");
    }

    [Fact]
    public void DiaryHasATabForEachStateWithTheSampleEventsUnderCurrent()
    {
        StartPastDialogs();
        Phone.Tap(Res.HealthDiary);

        var screen = Phone.Screen;
        Assert.Equal(nameof(View.ZdravotniDenik.Zd_ListPage), screen.Page);
        // The first four texts are the three state tabs, the selected one in angle brackets and
        // the others in round brackets, followed by the add button in square brackets.
        Assert.Equal(new[] { $"<{Current}>", $"({Done})", $"({Refused})", "[btnAdd]" }, screen.Texts.Take(4));
        Assert.Contains(Zubar, screen.Texts);
        Assert.Contains("VZOR události - Oční", screen.Texts);
        Phone.Tap(Done);
        Assert.Equal(Done, Phone.Screen.Title);
        Assert.DoesNotContain(Zubar, Phone.Screen.Texts);

        Phone.Tap("btnAdd");
        Assert.Equal(nameof(View.ZdravotniDenik.Zd_DetailPage), Phone.Screen.Page);
        // The form opens as the only modal page, which PickerColour relies on when it reads the
        // last page of the modal stack.
        Assert.Equal(1, Phone.Run(() => Phone.Window.Navigation.ModalStack.Count));
    }

    [Fact]
    public void AddedEventIsStoredAsCurrentAndListed()
    {
        OpenDiary();

        AddEvent("Ortoped", "Kontrola kolene", "20.1.2031", "09:30");

        var row = Row("Ortoped");
        Assert.Equal((int)Const.EUdalostStav.Aktualni, row.Stav);
        Assert.Equal("Kontrola kolene", row.Poznamka);
        // Datum is compared through LocalDateTime, so the typed date and time must come back
        // unchanged in the phone's local zone.
        Assert.Equal(new DateTime(2031, 1, 20, 9, 30, 0), row.Datum.LocalDateTime);
        Assert.Equal(Current, Phone.Screen.Title);
        Assert.Contains("Ortoped", Phone.Screen.Texts);
        Assert.Contains("Kontrola kolene", Phone.Screen.Texts);
    }

    [Fact]
    public void EditedEventShowsInTheFormWithPastTimesInRedAndIsUpdated()
    {
        OpenDiary();
        Phone.Tap(Zubar);

        var texts = Phone.Screen.Texts;
        // The form shows the name and the note as texts prefixed with a colon and a space.
        Assert.Contains(": " + Zubar, texts);
        Assert.Contains(": Preventivní kontrola u zubaře", texts);
        Color red = Color.FromArgb(Res.RedColor);
        // The sample was made at the start: its time has passed.
        Assert.Equal(red, PickerColour("timePicker"));
        // A typed past date turns the date picker red too.
        Phone.Type("datePicker", "3.2.2020");
        Assert.Equal(red, PickerColour("datePicker"));

        Phone.Type("zdName", "Zubař - kontrola");
        Phone.Type("timePicker", "07:15");
        Phone.Tap("saveBtn");

        var row = Row("Zubař - kontrola");
        Assert.Equal(new DateTime(2020, 2, 3, 7, 15, 0), row.Datum.LocalDateTime);
        // Two rows remain, so saving updated the sample in place instead of adding a row.
        Assert.Equal(2, Rows().Count);
        Assert.Contains("Zubař - kontrola", Phone.Screen.Texts);
        Assert.DoesNotContain(Zubar, Phone.Screen.Texts);
    }

    [Fact]
    public void EventMovesToTheTabOfItsNewStateAndIsDeleted()
    {
        OpenDiary();
        Phone.Tap(Zubar);
        // The state choices are shown as radio texts, and an unselected choice is prefixed with "(
        // )".
        Assert.Contains($"( ) {Done}", Phone.Screen.Texts);
        Phone.Tap(Done);
        Phone.Tap("saveBtn");

        // Saving with a new state stores it and drops the event from the current tab. It shows
        // again only under the tab of its new state.
        Assert.Equal((int)Const.EUdalostStav.Absolvovane, Row(Zubar).Stav);
        Assert.DoesNotContain(Zubar, Phone.Screen.Texts);
        Phone.Tap(Done);
        Assert.Contains(Zubar, Phone.Screen.Texts);

        Phone.Tap(Zubar);
        Phone.Tap(Refused);
        Phone.Tap("saveBtn");
        Assert.Equal((int)Const.EUdalostStav.Odmitnute, Row(Zubar).Stav);
        Assert.DoesNotContain(Zubar, Phone.Screen.Texts);
        Phone.Tap(Refused);
        Assert.Contains(Zubar, Phone.Screen.Texts);

        Phone.Tap(Zubar);
        Phone.Tap(Res.Delete);
        Assert.DoesNotContain(Zubar, Phone.Screen.Texts);
        Assert.DoesNotContain(Rows(), r => r.Nazev == Zubar);
        // Only the other sample remains.
        Assert.Single(Rows());
    }

    [Fact]
    public void CalendarHoldsOnlyCurrentEventsWhileExportIsOn()
    {
        OpenDiary();
        // Adds reads the log of whichever phone is current, so after the restart below it counts
        // from zero again.
        int Adds() => Phone.Requests.Count(r => r.StartsWith("calendar add"));

        AddEvent("Ortoped", "Kontrola kolene", "20.1.2031", "09:30");
        Assert.Contains("calendar add: Ortoped 2031-01-20 09:30 Kontrola kolene", Phone.Requests);
        Assert.Equal(1, Adds());
        // A saved current event gets a calendar id beginning with "phone-".
        Assert.StartsWith("phone-", Row("Ortoped").EventID);

        // After a restart the calendar still holds it: saving the event adds nothing.
        StartPhone();
        // The restarted phone keeps the same data folder, and only the SOS dialog is answered this
        // time.
        Answer(Res.SOSDialogTitle, Res.Later);
        Phone.Tap("btnZdravotniDenik");
        Phone.Tap("Ortoped");
        Phone.Tap("saveBtn");
        Assert.Equal(0, Adds());

        // Done: the appointment is deleted and not added again.
        Phone.Tap("Ortoped");
        Phone.Tap(Done);
        Phone.Tap("saveBtn");
        Assert.Contains("calendar delete: Ortoped 2031-01-20 09:30", Phone.Requests);
        Assert.Equal(0, Adds());
        // Leaving the current state clears EventID along with the calendar delete.
        Assert.Null(Row("Ortoped").EventID);

        Phone.Tap("VZOR události - Oční");
        Phone.Tap(Res.Delete);
        // Deleting an event that still has a calendar entry also removes it from the calendar.
        Assert.Contains(Phone.Requests, r => r.StartsWith("calendar delete: VZOR události - Oční"));

        // Export off: the calendar is left alone.
        Phone.Back();
        Phone.Tap(Res.Setting);
        // Export was on by default, as the adds above show, and tapping the switch turns it off.
        Phone.Tap("swtExportToCalendar");
        Phone.Back();
        Phone.Tap("btnZdravotniDenik");
        AddEvent("Oční", "", "21.1.2031", "10:00");
        Assert.Equal(0, Adds());
        // With export off, the new event gets no calendar id.
        Assert.Null(Row("Oční").EventID);
    }
}
