/*
 * Tests the nearby-doctors page and the list of treating doctors, whose entries live in the
 * LekarVOkoli table. The phone's position comes from the LORVAVIA_LOCATION setting, which
 * StandInPrague must set before the phone starts. Without it, opening the page brings up the
 * location dialog. A doctor joins the treating list through the detail's add button, through a
 * name search, or from the capitation records the personal account leaves in memory. A doctor
 * leaves the list through the delete icon and a confirming dialog.
 */
using LorvaVia.Model.DBModel;
using LorvaVia.View.OsetrujiciLekari;
using Xunit;
using Res = LorvaVia.Properties.Resources;

namespace LorvaVia.Tests;

/// <summary>Doctors nearby (from the facility registry imported at start) and the treating doctors.</summary>
public class DoctorsTests : PhoneTest
{
    /// <summary>The phone stands on náměstí Míru in Prague.</summary>
    void StandInPrague() => Settings["LORVAVIA_LOCATION"] = "50.0755,14.4378";

    void OpenDoctorsNearby()
    {
        Phone.Tap("moreTileBtn");
        Phone.Tap("btnLekarVOkoli");
    }

    [Fact]
    public void NearbyDoctorsNearestFirstWithOfficeHoursAndOneAddedToTreatingDoctors()
    {
        StandInPrague();
        StartPastDialogs();
        OpenDoctorsNearby();

        Assert.Equal(nameof(View.LekarVOkoliPage), Phone.Screen.Page);
        // "location" in the request log shows that the phone asked for its position.
        Assert.Contains("location", Phone.Requests);
        string[] doctors = ["MUDr. Petra Malá", "Fakultní nemocnice Praha", "MUDr. Ivana Dětská", "Zubní ordinace Smile s.r.o.", "Lázně Poděbrady a.s.", "Poliklinika Brno"];
        // Filtering the screen texts down to the known names keeps their order, so this checks
        // sorting by distance, nearest first.
        Assert.Equal(doctors, Phone.Screen.Texts.Where(doctors.Contains));
        // The 0.3 is interpolated, so its decimal separator follows the current culture, just as
        // the page formats it.
        Assert.Contains($"{0.3} km, Vinohradská 1511, Praha, 12000", Phone.Screen.Texts);

        // The detail shows both offices of the doctor with their opening hours.
        Phone.Tap("MUDr. Petra Malá");
        var texts = Phone.Screen.Texts;
        Assert.Equal(nameof(OsetrujiciLekariDetail), Phone.Screen.Page);
        Assert.Contains("Všeobecné praktické lékařství", texts);
        // The day's hours are the text right after the day name, with both ranges joined by a
        // comma.
        Assert.Equal("7:00 - 12:00, 13:00 - 17:00", texts[texts.ToList().IndexOf("Úterý") + 1]);
        Assert.Contains("Pracovnělékařské služby", texts);
        Assert.Contains("Korunní 1302, 13000, Praha", texts);

        Phone.Tap("btnAdd");
        Phone.Tap(Res.AttendingDoctors);
        Assert.Equal(nameof(OsetrujiciLekariPage), Phone.Screen.Page);
        Assert.Contains("MUDr. Petra Malá", Phone.Screen.Texts);
    }

    [Fact]
    public void TreatingDoctorFoundByNameAddedListedAndRemoved()
    {
        StandInPrague();
        StartPastDialogs();
        OpenDoctorsNearby();
        Phone.Tap(Res.AttendingDoctors);
        Assert.DoesNotContain("MUDr. Ivana Dětská", Phone.Screen.Texts);

        // Search starts from the plus icon. The name is matched from lower-case input, and the
        // login-named button runs the search.
        Phone.Tap("ico_plus.png");
        Phone.Type("txtName", "ivana");
        Phone.Tap("btnLogin");
        Phone.Tap("MUDr. Ivana Dětská");
        Phone.Tap("btnAdd");
        Phone.Back();
        Assert.Equal(nameof(OsetrujiciLekariPage), Phone.Screen.Page);
        Assert.Contains("MUDr. Ivana Dětská", Phone.Screen.Texts);

        Phone.Tap("MUDr. Ivana Dětská");
        Phone.Tap("ico_delete.png");
        Answer(Res.Delete, Res.Yes);
        Assert.Equal(nameof(OsetrujiciLekariPage), Phone.Screen.Page);
        Assert.DoesNotContain("MUDr. Ivana Dětská", Phone.Screen.Texts);
        var lekar = Phone.Run(() => App.DB.ConnMain.Table<LekarVOkoli>().First(l => l.icz == 5551234));
        // Removal leaves the row in the table and only sets its two id fields to 0 and -1.
        Assert.Equal((0, -1), (lekar.osetrujiciLekariIdPridani, lekar.osetrujiciLekariIdSmazani));
    }

    [Fact]
    public void WithoutPositionTheLocationMessage_CapitationDoctorAddedUntilTheUserRemovesIt()
    {
        SignIn();
        // The personal account leaves the account with its capitation records in memory.
        Phone.Tap("btnOsobniUcet");
        Phone.Back();

        OpenDoctorsNearby();
        // With no position setting, the page raises the location dialog. After OK it still opens.
        Answer(Res.Location, Res.OK);
        Phone.Tap(Res.AttendingDoctors);
        // The capitation doctor is already listed without being added.
        Assert.Contains("MUDr. Petra Malá", Phone.Screen.Texts);

        Phone.Tap("MUDr. Petra Malá");
        Phone.Tap("ico_delete.png");
        Answer(Res.Delete, Res.Yes);
        Phone.Back();
        Phone.Tap(Res.AttendingDoctors);
        Assert.Equal(nameof(OsetrujiciLekariPage), Phone.Screen.Page);
        // After removal and reopening, the capitation records don't bring the doctor back.
        Assert.DoesNotContain("MUDr. Petra Malá", Phone.Screen.Texts);
    }
}
