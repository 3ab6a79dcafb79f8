/*
 * Exercises device pairing, setting up PIN, gesture and fingerprint sign-in, signing in and out,
 * and the registration and confirmation pages. Pair takes most tests to the method list. QrPhoto
 * builds a real QR image for the camera path. Stored reads the saved preferences back from disk to
 * check what each step kept. Keys starting with "s:" are the secure-storage entries, so a password
 * in secure storage can be told apart from one in plain preferences. FingerprintSensor is set
 * before pairing, because the method list depends on whether the sensor is available.
 */
using System.Runtime.InteropServices;
using System.Text.Json;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using SkiaSharp;
using Xunit;
using ZXing;
using Res = LorvaVia.Properties.Resources;

namespace LorvaVia.Tests;

/// <summary>Pairing the device, setting up a sign-in method, signing in and out.</summary>
public class SignInTests : PhoneTest
{
    /// <summary>The phone's secure storage and preferences (the phone keeps both in one file).</summary>
    Dictionary<string, string> Stored() =>
        JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(DataFolder, "preferences.json")));

    /// <summary>
    /// Counts sign-in calls, so a test can compare the count before and after an attempt.
    /// </summary>
    int LoginRequests() => Phone.Requests.Count(r => r.EndsWith("/auth/login2"));

    /// <summary>Login (menu), Registration, a typed pairing code, the "paired" dialog: ends on the method list.</summary>
    void Pair(string code = "123456")
    {
        // The default code is accepted when pairing, unlike 999999, which the refusal test uses.
        Phone.Tap(Res.Login);
        Phone.Tap("btnReqisterUser");
        Phone.Type("numCodeTE", code);
        Phone.Tap("pairBtn");
        Answer(Res.Success, Res.OK);
    }

    /// <summary>A picture of a QR code holding the text, as the phone's camera would take it.</summary>
    string QrPhoto(string text)
    {
        // Encodes the text as a 200 by 200 QR pixel buffer. The copy below relies on its
        // four-byte-per-pixel layout matching the bitmap's Bgra8888.
        var pixels = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = { Width = 200, Height = 200 } }.Write(text);
        using var bitmap = new SKBitmap(new SKImageInfo(pixels.Width, pixels.Height, SKColorType.Bgra8888));
        // The raw bytes go straight into the bitmap's pixel memory, so the buffer must not be
        // longer than width times height times four.
        Marshal.Copy(pixels.Pixels, 0, bitmap.GetPixels(), pixels.Pixels.Length);
        // Each call overwrites the same qr.png in the data folder and returns its path.
        var path = Path.Combine(DataFolder, "qr.png");
        using (var file = File.Create(path))
            bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
        return path;
    }

    [Fact]
    public void PairingWithAScannedQrCodeStoresThePairTokenAndOffersTheMethods()
    {
        // The camera hands back this image when Scan is tapped, as the "capture photo" request
        // confirms.
        Settings["LORVAVIA_PHOTO"] = QrPhoto("123456");
        StartPastDialogs();
        Phone.Tap(Res.Login);
        Phone.Tap("btnLogin");

        Phone.Tap("scanBtn");

        Assert.Contains("capture photo", Phone.Requests);
        // The decoded code is sent to the pairing endpoint.
        Assert.Contains("http: POST /ipp-platform-web/auth/mobile2", Phone.Requests);
        Answer(Res.Success, Res.OK);
        Assert.False(string.IsNullOrEmpty(Stored().GetValueOrDefault("s:devicePairToken")));
        Assert.Equal(nameof(View.LoginMethodSelectionPage), Phone.Screen.Page);
        // Without making the sensor available, only PIN and gesture are offered.
        Assert.Equal(new[] { Res.Pin, Res.Gesture }, Phone.Screen.Texts);
    }

    [Fact]
    public void PairingRefusesAnEmptyAndAWrongCode()
    {
        StartPastDialogs();
        Phone.Tap(Res.Login);
        Phone.Tap("btnLogin");

        // An empty code is caught on the page: a message appears and no pairing request is sent.
        Phone.Tap("pairBtn");
        Assert.Contains(Res.CodeNotFilled, Phone.Screen.Texts);
        Assert.DoesNotContain(Phone.Requests, r => r.EndsWith("/auth/mobile2"));

        Phone.Type("numCodeTE", "999999");
        Phone.Tap("pairBtn");
        // A wrong code ends in a communication error. The user stays on the pairing page and no
        // token is stored.
        Answer(Res.ErrorCommunication, Res.OK);
        Assert.Equal("Neplatný párovací kód.", Phone.Dialogs.Last().Message);
        Assert.Equal(nameof(View.RegisterDeviceWithToken), Phone.Screen.Page);
        Assert.False(Stored().ContainsKey("s:devicePairToken"));
    }

    [Fact]
    public void GestureIsSetUpAndComparedAndFingerprintIsSetUpFromSettings()
    {
        StartPastDialogs();
        // An available sensor before pairing adds Fingerprint as a third method.
        FingerprintSensor.Availability = FingerprintAvailability.Available;
        Pair();
        Assert.Equal(new[] { Res.Pin, Res.Gesture, Res.Fingerprint }, Phone.Screen.Texts);

        Phone.Tap(Res.Gesture);
        // The pattern is entered twice as grid cell indexes, and the two entries must match before
        // it is saved.
        Phone.Type("gpv", "0,1,2,5,8");
        Phone.Type("gpv", "0,1,2,5,8");
        Answer(Res.Success, Res.OK);

        Assert.Equal(nameof(View.FavoritePage), Phone.Screen.Page);
        var stored = Stored();
        Assert.Equal("0,1,2,5,8", stored["s:gesture"]);
        // The pattern is kept as the same index string; authMethod records the gesture and setPin
        // stays False.
        Assert.Equal(("Gesture", "True", "True", "False"), (stored["authMethod"], stored["authLoginSaved"], stored["setGesture"], stored["setPin"]));

        // The sign-in compares the pattern: a wrong one only clears the grid and nobody signs in.
        Phone.Tap(Res.Login);
        int logins = LoginRequests();
        Phone.Type("gpv", "0,4,8");
        // The popup shows the rejection. The unchanged login count and a userId of -1 show that
        // nobody was signed in.
        Assert.Contains("-- popup --", Phone.Screen.Texts);
        Assert.Equal((logins, -1), (LoginRequests(), App.Users.Current.userId));
        Phone.Type("gpv", "0,1,2,5,8");
        // 1001 is the id of the test person once signed in.
        Assert.Equal(1001, App.Users.Current.userId);

        // Signed in, the same list in Settings sets the fingerprint instead.
        Phone.Tap(Res.Setting);
        // From Settings, choosing Fingerprint switches authMethod to it and clears setGesture.
        Phone.Tap(Res.Fingerprint);
        Answer(Res.Success, Res.OK);
        stored = Stored();
        Assert.Equal(("Fingerprint", "True", "False"), (stored["authMethod"], stored["setFingerprint"], stored["setGesture"]));
        Assert.Equal(nameof(View.NastaveniPage), Phone.Screen.Page);
    }

    [Fact]
    public void SigningInWithTheMethodChosenOnTheLoginPageOpensTheHomeOfThePerson()
    {
        StartPastDialogs();
        Pair();
        // Two Backs leave the method list without a choice, so the device is paired but has no
        // method.
        Phone.Back();
        Phone.Back();

        // Paired without a method: the Login button offers the methods, and the page then asks for the chosen one.
        Phone.Tap(Res.Login);
        Phone.Tap("btnLogin");
        SetPin();
        // After the PIN is set, the app returns to the login page, which now asks for it.
        Assert.Equal(nameof(View.LoginPage), Phone.Screen.Page);
        Phone.Type("txtPin", "1234");
        Phone.Tap("btnLogin");

        var screen = Phone.Screen;
        Assert.Equal(nameof(View.FavoritePage), screen.Page);
        Assert.Contains("Jan Novák", screen.Texts);
        Assert.Contains(Res.BasicData, screen.Texts);
        Assert.Contains(Res.Logout, screen.Menu);
        Assert.Contains(Res.SwitchUser, screen.Menu);
        Assert.DoesNotContain(Res.Login, screen.Menu);
        // Signing in fetches the person's basic data.
        Assert.Contains("http: POST /ipp-platform-web/info/zaklad", Phone.Requests);
        Assert.Equal(1001, App.Users.Current.userId);
    }

    [Fact]
    public void AWrongPinAndAFailedFingerprintDoNotSignIn()
    {
        StartPastDialogs();
        Pair();
        SetPin();

        Phone.Tap(Res.Login);
        // This differs from the PIN that SetPin set, which is 1234 as the later sign-in shows.
        Phone.Type("txtPin", "4321");
        Phone.Tap("btnLogin");
        Answer(Res.Error, Res.OK);
        Assert.Equal(Res.PinInvalid, Phone.Dialogs.Last().Message);
        Assert.Equal(nameof(View.LoginPage), Phone.Screen.Page);
        Assert.Equal(-1, App.Users.Current.userId);

        // The sensor refuses the finger.
        FingerprintSensor.Availability = FingerprintAvailability.Available;
        // Setting up still succeeds with a failing sensor; only the sign-in that follows is
        // refused.
        FingerprintSensor.AuthenticationResult = FingerprintAuthenticationResultStatus.Failed;
        Pair();
        Phone.Tap(Res.Fingerprint);
        Answer(Res.Success, Res.OK);
        Phone.Tap(Res.Login);
        Answer(Res.Error, Res.OK);
        Assert.Equal(Res.FingerprintAuthFailed, Phone.Dialogs.Last().Message);
        Assert.Equal(-1, App.Users.Current.userId);
    }

    [Fact]
    public void LogoutLocksTheAppAndKeepsThePairingAndIdleTimeoutStartsOver()
    {
        SignIn();
        Phone.Tap(Res.Logout);
        // Logging out brings the SOS reminder up again.
        Answer(Res.SOSDialogTitle, Res.Later);

        var screen = Phone.Screen;
        Assert.Equal(nameof(View.FavoritePage), screen.Page);
        Assert.Contains("Nepřihlášený uživatel", screen.Texts);
        Assert.Contains(Res.Login, screen.Menu);
        Assert.DoesNotContain(Res.Logout, screen.Menu);
        // While signed out, the locked tile leads to the login page.
        Phone.Tap("btnOsobniUcet");
        Assert.Equal(nameof(View.LoginPage), Phone.Screen.Page);

        // The pairing and the PIN are kept: signing in again needs only the PIN.
        Phone.Type("txtPin", "1234");
        Phone.Tap("btnLogin");
        Assert.Contains("Jan Novák", Phone.Screen.Texts);

        // The app sleeps and comes back after the idle time: it starts over, signed out.
        Phone.Home();
        // Going home sets an idle deadline in the future.
        Assert.True(App.Users.Current.userTimeout > DateTime.Now);
        // Moving the deadline back by the full idle time puts it at about the moment Home was
        // pressed, so it has passed by Resume. For example, a deadline of Home plus N minutes,
        // minus N, equals the Home time.
        Phone.Run(() => App.Users.Current.userTimeout -= TimeSpan.FromMinutes(Properties.Const.UserIdleTimeMinutes));
        Phone.Resume();
        // Starting over brings back the start-up dialogs, the rating prompt first and the SOS
        // reminder after it.
        Answer(Res.RateTitle, Res.Later);
        Answer(Res.SOSDialogTitle, Res.Later);
        Assert.Contains("Nepřihlášený uživatel", Phone.Screen.Texts);
        Assert.Contains(Res.Login, Phone.Screen.Menu);
    }

    [Fact]
    public void RegistrationAndConfirmationPagesReachTheServerWhenCreated()
    {
        StartPastDialogs();

        // The page is built directly with a login page, a user name and false. WaitIdle lets it
        // appear before anything is typed.
        Phone.Run(() => Application.Current.MainPage.Navigation.PushModalAsync(new View.RegistrationPage(new View.LoginPage(), "jan.novak", false)));
        Phone.WaitIdle();
        Phone.Type("txtDeviceName", "Můj telefon");
        Phone.Tap("btnRegister");
        Assert.Contains("http: POST /ipp-platform-web/auth/mobile", Phone.Requests);
        // The result dialog's BackToLogin button closes the registration.
        Answer(Res.Result, Res.BackToLogin);

        // With a sign-in method saved, the confirmation keeps the password in secure storage only.
        Pair();
        // Pairing and a PIN give the device a saved sign-in method before the confirmation runs.
        SetPin();
        bool confirmed = false;
        Phone.Run(() =>
        {
            var page = new View.ConfirmationPage();
            // The handler is attached before the page is pushed, so the flag records any
            // successful confirmation.
            page.AuthorizationSucceeded += (s, e) => confirmed = true;
            return Application.Current.MainPage.Navigation.PushModalAsync(page);
        });
        Phone.WaitIdle();
        Phone.Type("txtUserName", "jan.novak");
        Phone.Type("txtPass", "Heslo12");
        Phone.Tap("btnConfirm");
        Answer(Res.ErrorCommunication, Res.OK);
        Assert.Equal("Nesprávné uživatelské jméno nebo heslo.", Phone.Dialogs.Last().Message);
        // A wrong password raises no AuthorizationSucceeded event.
        Assert.False(confirmed);
        Phone.Type("txtPass", "Heslo123");
        Phone.Tap("btnConfirm");
        Assert.Contains("http: POST /ipp-platform-web/auth/login", Phone.Requests);
        Assert.True(confirmed);
        Assert.Equal(("jan.novak", "Heslo123"), (Stored()["authLogName"], Stored()["s:authLogPass"]));
        Assert.False(Stored().ContainsKey("authLogPass"));

        Phone.Run(() => Application.Current.MainPage.Navigation.PushModalAsync(new View.RegisterFromPageOne()));
        Phone.WaitIdle();
        // The first registration page asks for the user name and the e-mail.
        Assert.Contains(Res.UserName, Phone.Screen.Texts);
        Assert.Contains(Res.Email, Phone.Screen.Texts);
    }
}
