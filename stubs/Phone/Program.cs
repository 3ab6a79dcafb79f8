// The stand-in phone (host of the app): `dotnet run --project stubs/Phone` starts the app on the
// phone (data in LORVAVIA_DATA, server at LORVAVIA_SERVER), prints its screens and dialogs, and
// takes typed touches from standard input until it ends.
namespace PhoneHost;

static class Program
{
    static void Main()
    {
        using var phone = Phone.Start(print: Console.WriteLine);
        string line;
        while ((line = Console.ReadLine()) != null)
            phone.Do(line);
    }
}
