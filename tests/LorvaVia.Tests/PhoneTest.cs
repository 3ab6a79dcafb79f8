using PhoneHost;
using Xunit;

// The app keeps static state (App.Users, App.DB, ...), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorvaVia.Tests;

/// <summary>
/// Base of the app's tests: each test gets a fresh phone data folder; the phone is stopped at the
/// end.
/// </summary>
public abstract class PhoneTest : IDisposable
{
    protected readonly string DataFolder = Directory.CreateTempSubdirectory("lorvavia-test-").FullName;
    protected Phone Phone;

    protected Phone StartPhone(IDictionary<string, string> settings = null)
    {
        Phone?.Stop();
        Phone = Phone.Start(DataFolder, settings);
        return Phone;
    }

    /// <summary>Answers the dialog on top, which must have the given title.</summary>
    protected void Answer(string title, string button)
    {
        Assert.Equal(title, Phone.Dialog?.Title);
        Phone.Answer(button);
    }

    public void Dispose()
    {
        Phone?.Stop();
        Directory.Delete(DataFolder, true);
    }
}
