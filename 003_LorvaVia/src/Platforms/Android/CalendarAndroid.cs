/*
 * Hands a diary event to the device calendar. It builds an insert intent with the event's title,
 * note, and start and end times, then starts whatever app resolves it.
 */
using LorvaVia.Model.DBModel;

[assembly: Microsoft.Maui.Controls.Dependency(typeof(LorvaVia.DependencyService.CalendarAndroid))]
namespace LorvaVia.DependencyService;

/// <summary>
/// Android calendar: hands a diary event to the calendar app's insert screen.
/// </summary>
public class CalendarAndroid : ICalendar
{
    #region * AddAppointment
    public string AddAppointment(DenikUdalost udalost)
    {
        // The method returns this same marker, so an event whose EventID already holds it returns
        // at once without opening the calendar again.
        if (udalost.EventID == "Android EventId") return "Android EventId";

        Android.Content.Intent intent = new Android.Content.Intent(Android.Content.Intent.ActionInsert);

        DateTime dateTmp = udalost.Datum.LocalDateTime;

        Java.Util.Calendar calFrom = Java.Util.Calendar.GetInstance(Java.Util.TimeZone.Default);
        // Java months count from zero, so month 3 (March) goes in as 2. The seconds and
        // milliseconds keep their values from the moment GetInstance was called.
        calFrom.Set(dateTmp.Year, dateTmp.Month - 1, dateTmp.Day, dateTmp.Hour, dateTmp.Minute);
        long startDate = calFrom.TimeInMillis;

        Java.Util.Calendar calTo = Java.Util.Calendar.GetInstance(Java.Util.TimeZone.Default);
        calTo.Set(dateTmp.Year, dateTmp.Month - 1, dateTmp.Day, dateTmp.Hour, dateTmp.Minute);
        long endDate = calTo.TimeInMillis;

        intent.PutExtra(global::Android.Provider.CalendarContract.Events.InterfaceConsts.Title, udalost.Nazev);
        intent.PutExtra(global::Android.Provider.CalendarContract.Events.InterfaceConsts.Description, udalost.Poznamka);
        intent.PutExtra(global::Android.Provider.CalendarContract.EventsColumns.Dtstart, startDate);
        intent.PutExtra(global::Android.Provider.CalendarContract.EventsColumns.Dtend, endDate);
        intent.PutExtra("beginTime", startDate);
        intent.PutExtra("endTime", endDate);
        intent.PutExtra("eventTimezone", "UTC");
        intent.PutExtra("eventEndTimezone", "UTC");
        intent.SetData(global::Android.Provider.CalendarContract.Events.ContentUri);

        // NewTask is needed because the activity is started from the application context, not from
        // an activity.
        intent.AddFlags(Android.Content.ActivityFlags.NewTask);
        try
        {
            // If no installed app handles the insert, ResolveActivity returns null and nothing is
            // started; the marker is still returned.
            if (intent.ResolveActivity((Android.App.Application.Context).PackageManager) != null)
            {
                (Android.App.Application.Context).StartActivity(intent);
            }
        }
        catch (Exception)
        {
        }

        return "Android EventId";
    }
    #endregion

    public Task DeleteAppointment(DenikUdalost udalost)
    {
        return Task.CompletedTask;
    }
}
