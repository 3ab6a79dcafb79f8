/*
 * Runs the application's startup and holds its shared static state. Initialize works through a
 * fixed sequence of setup steps, each timed to the console: settings, in-memory state, the menu
 * page table, users, XAML, the main page, the local database, defaults, JSON settings, mock data,
 * the facility import and the device id. It then runs checks that may show dialogs for a store
 * update, a new version, missing SOS contacts and a rating request. Menu metadata sits in a static
 * dictionary keyed by PageTypes values; callers read it through the GetPageModel methods, and
 * UpdatePageModels changes its lock and visibility flags. OnSleep stamps an idle deadline on the
 * current user, and OnResume reruns Initialize once that deadline has passed.
 */
using DevExpress.Maui.Editors;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Devices.Sensors;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using System.Diagnostics;
using System.Net.Http;
using System.Text.RegularExpressions;
using LorvaVia.Database;
using LorvaVia.ImportData;
using LorvaVia.Model;
using LorvaVia.Model.Responses;
using LorvaVia.MOCKS;
using LorvaVia.Utils;
using LorvaVia.View;
using LorvaVia.WebService;
using LorvaVia.Properties;
using LorvaVia.Extensions;
using AppResources = LorvaVia.Properties.Resources;


namespace LorvaVia;

public partial class App
{
    /// <summary>
    /// Each member, cast to int, is a key into PageModels. Empty, RefundaceList and Blank get no
    /// entry in InitPageModels, so GetPageModel returns null for them.
    /// </summary>
    public enum PageTypes
    {
        Empty,
        Favorite,
        Benefits,
        Login,
        HealthDiary,
        News,
        PersonalAccount,
        Reviews,
        InsuranceCard,
        Requests,
        DoctorNearby,
        SosCall,
        Setting,
        Help,
        SwitchUser,
        BasicData,
        Logout,
        RefundaceList,
        LinkToPortal,
        Inbox,
        TimeAvailability,
        FindBranchOffice,
        LinkToWebPage,
        Blank
    }

    /// <summary>
    /// Stays false until InitZakladniUdajeUzivatele copies the flag from the fetched basic data.
    /// </summary>
    public static bool BenefitMember = false;
    /// <summary>
    /// Set to true only when InitDatabase returns without throwing. An exception in an earlier step
    /// leaves it unchanged, because Initialize's catch skips every later step.
    /// </summary>
    public static bool IsDBConnecionAvailable { get; private set; }

    /// <summary>
    /// Cached device id filled by CreateDeviceUID. It may stay empty if no id is stored and the
    /// device reports none.
    /// </summary>
    private static string DeviceUID { get; set; }

    /// <summary>
    /// Runs CreateDeviceUID lazily whenever the cache is null or empty, then returns whatever value
    /// the cache holds, which can still be empty.
    /// </summary>
    public static async Task<string> GetDeviceUIDAsync()
    {
        if (string.IsNullOrEmpty(DeviceUID))
        {
            await CreateDeviceUID();
        }

        return DeviceUID;
    }

    /// <summary>
    /// Rebuilt by each Initialize run, so flags changed by UpdatePageModels last only until the
    /// next logout or idle-timeout resume.
    /// </summary>
    private static Dictionary<int, PageModel> PageModels { get; set; }
    /// <summary>
    /// Starts as an empty instance, so code that reads it before InitZakladniUdajeUzivatele finds
    /// defaults instead of null.
    /// </summary>
    public static Model.Responses.ZakladniUdajeModel zakladniUdajeModel = new Model.Responses.ZakladniUdajeModel();
    public static DbInstance DB { get; set; }
    public static Users Users { get; set; }
    public static Location Location { get; set; }
    public static InMemory InMemory { get; set; }
    /// <summary>
    /// Requires Users.Current to be set, because its userId is sent with the basic-data request.
    /// </summary>
    public static async Task InitZakladniUdajeUzivatele()
    {
        WebService.WebService webService = new WebService.WebService();
        zakladniUdajeModel = await webService.WsZakladniUdaje(Users.Current.userId, true);
        BenefitMember = zakladniUdajeModel.BenefitMember;
    }

    /// <summary>
    /// Because Initialize is async void, the "FULL APP run" time covers only the work done before
    /// the first await that has not yet completed, which is the store request in CheckForUpdate.
    /// </summary>
    public App()
    {
        Initializer.Init();

        var watchStart = Stopwatch.StartNew();
        Initialize();
        MeasureRuntime(watchStart, "FULL APP run");
    }

    /// <summary>
    /// The order matters. InitializeComponent must precede building MainPage, and InitDatabase must
    /// precede InitMocks, which writes into DB. Rerunning this method replaces the users, the page
    /// table, the main page and the database instance.
    /// </summary>
    private async void Initialize()
    {
        try
        {
            var watch = Stopwatch.StartNew();

            string appVersion = GetVersionNumber();
            MeasureRuntime(watch, "GetVersionNumber");

            InitInMemory();
            MeasureRuntime(watch, "InitInMemory");

            InitPageModels();
            MeasureRuntime(watch, "InitPageModels inThread");

            InitUsers();
            MeasureRuntime(watch, "InitUsers");

            InitializeComponent();
            MeasureRuntime(watch, "InitializeComponent");

            MainPage = new MainPage();
            MeasureRuntime(watch, "InitMainPage");

            InitDatabase();
            IsDBConnecionAvailable = true;
            MeasureRuntime(watch, "InitDatabase");

            InitDefaultValues();
            MeasureRuntime(watch, "InitDefaultValues");

            InitNewtonsoftSettings();
            MeasureRuntime(watch, "InitNewtonsoftSettings");
            InitMocks();
            MeasureRuntime(watch, "InitMocks");
            // The import receives the file path last saved under "lastFacilityImportFile".
            string filePath = AppSettings.GetStringForKey("lastFacilityImportFile");
            ImportFacilities importData = new ImportFacilities();
            importData.ImportData(filePath);
            MeasureRuntime(watch, "ImportFacilities in thread");

            // Started without awaiting, so startup continues while storage is read.
            // GetDeviceUIDAsync runs it again if DeviceUID is still empty when someone asks for
            // it.
            CreateDeviceUID();
            MeasureRuntime(watch, "CreateDeviceUID");


            // The update check completes, including any dialog answer, before the version notice
            // is queued on the dispatcher.
            await CheckForUpdate(appVersion);
            VersionCheck(appVersion);

            MeasureRuntime(watch, "VersionCheck");

            // SosPropertiesCheck and RateCheck each queue their work on the dispatcher, so their
            // dialogs appear in the order they are queued.
            SosPropertiesCheck();
            MeasureRuntime(watch, "SosPropertiesCheck");

            RateCheck();
            MeasureRuntime(watch, "RateCheck");

        }
        catch (Exception exception)
        {
        }

    }

    /// <summary>
    /// Prefers an id saved earlier under "deviceIdStorage": secure storage first, then preferences
    /// if that returns null or throws. The device's reported id is adopted and saved only when
    /// nothing is stored, so once an id is saved it stays the same even if the reported id changes.
    /// For example, with "abc" stored and the device now reporting "xyz", DeviceUID becomes "abc".
    /// </summary>
    private static async Task CreateDeviceUID()
    {
        try
        {
            string currentDeviceId = CrossDeviceInfo.Current.Id;
            DeviceUID = currentDeviceId;
            string deviceIdStorage = string.Empty;
            try
            {
                deviceIdStorage = (await SecureStorage.Default.GetAsync("deviceIdStorage")
                                                  .ConfigureAwait(false)) ?? Preferences.Get("deviceIdStorage", null);
            }
            catch (Exception ex)
            {
                deviceIdStorage = Preferences.Get("deviceIdStorage", null);
            }
            // Cleared before the choice is made, so DeviceUID ends as the stored id, the reported
            // id, or empty when neither exists.
            DeviceUID = "";

            if (!string.IsNullOrEmpty(deviceIdStorage))
            {
                DeviceUID = deviceIdStorage;
                return;
            }

            if (!string.IsNullOrEmpty(currentDeviceId))
            {
                try
                {
                    DeviceUID = currentDeviceId;
                    await SecureStorage.Default.SetAsync("deviceIdStorage", currentDeviceId);
                }
                catch (Exception e)
                {
                    // Falls back to preferences when secure storage cannot save, so the next
                    // launch still finds the id through the fallback read above.
                    Preferences.Set("deviceIdStorage", currentDeviceId);
                    Crashes.TrackError(e);
                }
            }
        }
        catch (Exception e)
        {
            Crashes.TrackError(e);
        }
    }

    private void InitNewtonsoftSettings()
    {
        // Any JsonConvert call that uses the default settings omits null-valued properties when it
        // serializes.
        JsonConvert.DefaultSettings = () => new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
        };
    }

    /// <summary>
    /// Sets calExpEvent to true only when the key is missing, so calendar export starts switched
    /// on and a value the user chose in Settings is kept.
    /// </summary>
    private void InitDefaultValues()
    {
        // Queued on the UI dispatcher, so the default is written after Initialize has moved on.
        Dispatcher.Dispatch(() =>
        {
            if (!Preferences.ContainsKey("calExpEvent"))
            {
                Preferences.Set("calExpEvent", true);
            }
        });
    }

    private string GetVersionNumber()
    {
        string currentReleaseNumber = $"{AppInfo.VersionString}.{AppInfo.BuildString}";
        AppSettings.SetForKey("currentVerNum", currentReleaseNumber);
        return currentReleaseNumber;
    }

    /// <summary>
    /// Compares the full version.build string with "lasVerNum". It stores the new value before
    /// showing the alert, so each version shows the notice once, including on the very first run,
    /// when nothing is stored yet.
    /// </summary>
    private void VersionCheck(string versionNumber)
    {
        Dispatcher.Dispatch(async () =>
        {
            if (!versionNumber.Equals(AppSettings.GetStringForKey("lasVerNum")))
            {
                AppSettings.SetForKey("lasVerNum", versionNumber);

                if (Preferences.ContainsKey("startsNumber"))
                {
                    int starts = Preferences.Get("startsNumber", 0);
                }
                else
                {
                    // Creates the launch counter read by RateCheck when it does not exist yet.
                    Preferences.Set("startsNumber", 0);
                }
                await Application.Current.MainPage.DisplayAlert(versionNumber, string.Format(AppResources.VersionMessage, versionNumber), AppResources.OK);
            }
        });
    }

    /// <summary>
    /// Prompts only when the "sosPerRemind" setting is not true and either the SOS contact name or
    /// number is empty. Choosing Set pushes the settings page onto the Detail navigation, which
    /// requires MainPage to be the app's MainPage type.
    /// </summary>
    private void SosPropertiesCheck()
    {
        Dispatcher.Dispatch(async() =>
        {
            if (!"sosPerRemind".IsSettingsTrue())
            {
                if (string.IsNullOrEmpty(AppSettings.GetStringForKey("sosPerName"))
                || string.IsNullOrEmpty(AppSettings.GetStringForKey("sosPerNum")))
                {
                    // The check runs on the dispatcher after startup, and with no main page there
                    // is nothing to show the dialog on.
                    if (Application.Current.MainPage != null)
                    {
                        bool answer = await Application.Current.MainPage.DisplayAlert(AppResources.SOSDialogTitle, AppResources.SOSDialogMessage, AppResources.Set, AppResources.Later);
                        if (answer)
                        {
                            await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new NastaveniPage());
                        }
                    }
                }

            }
        });
    }

    /// <summary>
    /// Counts launches. When the key is missing, the count is seeded to 1 and no prompt is shown.
    /// Otherwise the count is incremented, and the prompt appears only for counts 3, 4 and 5: a
    /// stored 2 becomes 3 and prompts, while a stored 5 becomes 6, and from then on the count keeps
    /// rising without any prompt.
    /// </summary>
    private void RateCheck()
    {
        Dispatcher.Dispatch(async () =>
        {
            if (AppSettings.ContainsKey("startsNumber"))
            {


                int starts = Preferences.Get("startsNumber", 0);
                starts ++;
                Preferences.Set("startsNumber", starts);
                if (starts > 2 && starts < 6)
                {

                    try
                    {
                        var dialog = await Application.Current.MainPage.DisplayAlert(AppResources.RateTitle, AppResources.RateDialogMessage, AppResources.Rate, AppResources.Later);
                        if(dialog)
                        {
                            try
                            {
                                // Resolves the platform's IRateApp implementation through
                                // DependencyService. A failure here is reported to Crashes, and
                                // the dialog flow ends normally.
                                Microsoft.Maui.Controls.DependencyService.Get<DependencyService.IRateApp>().OpenStoreReviewPage();
                            }
                            catch (Exception exception)
                            {
                                Crashes.TrackError(exception);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else 
            { 
                AppSettings.SetForKey("startsNumber", 1);
            }
        });
    }

    /// <summary>
    /// Starts App Center analytics and crash reporting for Android and iOS, then turns crash
    /// reporting on.
    /// </summary>
    protected override void OnStart()
    {
        // Handle when your app starts

        AppCenter.Start($"android=<android-app-secret>;" +
              $"ios=<ios-app-secret>;",
              typeof(Analytics), typeof(Crashes));
        Crashes.SetEnabledAsync(true);
 
    }

    /// <summary>
    /// The deadline is the sleep time plus Const.UserIdleTimeMinutes, and OnResume compares against
    /// it.
    /// </summary>
    protected override void OnSleep()
    {
        // Handle when your app sleeps
        Users.Current.userTimeout = DateTime.Now.Add(TimeSpan.FromMinutes(Const.UserIdleTimeMinutes));
    }

    /// <summary>
    /// Reinitializes only when the deadline has passed and was actually set. A user who never slept
    /// still has DateTime.MinValue and is skipped. For example, sleeping at time t with limit L and
    /// resuming after t+L reruns Initialize, while resuming before t+L changes nothing.
    /// </summary>
    protected override void OnResume()
    {
        base.OnResume();
        if (Users.Current.userTimeout.CompareTo(DateTime.Now) <= 0
            && Users.Current.userTimeout > DateTime.MinValue)
        {
            Dispatcher.Dispatch(() =>
            {
                Initialize();
            });
        }
    }

    /// <summary>
    /// Adds 21 entries. Logout, BasicData and SwitchUser start hidden, and PersonalAccount,
    /// Reviews, InsuranceCard and Inbox start locked. Entries that set TitleNavigation have a menu
    /// title that differs from the navigation title. Favorite is added first, and that matters to
    /// GetPageModelsList.
    /// </summary>
    private void InitPageModels()
    {
        PageModels = new Dictionary<int, PageModel>
        {
            {
                (int)PageTypes.Favorite,
                new PageModel
                {
                    TitleMenu = AppResources.Menu,
                    IconSource = "ico_menu_white.png",
                    NavigationType = typeof(FavoritePage),
                }
            },
            {
                (int)PageTypes.Login,
                new PageModel
                {
                    TitleMenu = AppResources.Login,
                    IconSource = "ico_uzivatel_prihlaseni.png",
                    NavigationType = typeof(LoginPage),
                }
            },
            {
                (int)PageTypes.Logout,
                new PageModel
                {
                    TitleMenu = AppResources.Logout,
                    IconSource = "ico_uzivatel_odhlasit.png",
                    Visible = false,
                    NavigationType = typeof(LogoutPage),
                }
            },
            {
                (int)PageTypes.BasicData,
                new PageModel
                {
                    TitleMenu = AppResources.BasicData,
                    IconSource = "ico_zakladni_udaje_user.png",
                    Visible = false,
                    NavigationType = typeof(ZakladniUdajePage),
                }
            },
            {
                (int)PageTypes.SwitchUser,
                new PageModel
                {
                    TitleMenu = AppResources.SwitchUser,
                    IconSource = "ico_zakladni_udaje_user.png",
                    Visible = false,
                    NavigationType = typeof(ZmenUzivatele),
                }
            },
            {
                (int)PageTypes.Benefits,
                new PageModel
                {
                    TitleMenu = AppResources.Benefits,
                    IconSource = "ico_benefity.png",
                    NavigationType = typeof(BenefityPage),
                }
            },
            {
                (int)PageTypes.News,
                new PageModel
                {
                    TitleMenu = AppResources.News,
                    IconSource = "ico_aktuality.png",
                    NavigationType = typeof(NovinkyPage),
                }
            },
            {
                (int)PageTypes.HealthDiary,
                new PageModel
                {
                    TitleMenu = AppResources.HealthDiaryHTML,
                    TitleNavigation = AppResources.HealthDiary,
                    IconSource = "ico_zdravotni_denik.png",
                    NavigationType = typeof(ZdravotniDenikPage),
                }
            },
            {
                (int)PageTypes.PersonalAccount,
                new PageModel
                {
                    TitleMenu = AppResources.PersonalAccount,
                    IconSource = "ico_osobni_ucet.png",
                    Locked = true,
                    NavigationType = typeof(OsobniUcetPage),
                }
            },
            {
                (int)PageTypes.Reviews,
                new PageModel
                {
                    TitleMenu = AppResources.Reviews,
                    IconSource = "ico_prehledy.png",
                    Locked = true,
                    NavigationType = typeof(PrehledyPage),
                }
            },
            {
                (int)PageTypes.InsuranceCard,
                new PageModel
                {
                    TitleMenu = AppResources.InsuranceCardHTML,
                    TitleNavigation = AppResources.InsuranceCard,
                    IconSource = "ico_prukazka.png",
                    Locked = true,
                    NavigationType = typeof(PrukazkaPage),
                }
            },
            {
                (int)PageTypes.Requests,
                new PageModel
                {
                    TitleMenu = AppResources.Requests,
                    TitleNavigation = AppResources.Requests,
                    IconSource = "ico_zadosti.png",
                    NavigationType = typeof(ZadostiPage),
                }
            },
            {
                (int)PageTypes.Inbox,
                new PageModel
                {
                    TitleMenu = AppResources.Inbox,
                    IconSource = "ico_schranka.png",
                    Locked = true,
                    NavigationType = typeof(SchrankaPage),
                }
            },
            {
                (int)PageTypes.DoctorNearby,
                new PageModel
                {
                    TitleMenu = AppResources.DoctorNearbyHTML,
                    TitleNavigation = AppResources.DoctorNearby,
                    IconSource = "ico_lekar_v_okoli.png",
                    NavigationType = typeof(LekarVOkoliPage),
                }
            },
            {
                (int)PageTypes.FindBranchOffice,
                new PageModel
                {
                    TitleMenu = AppResources.FindBranchOffice,
                    TitleNavigation = AppResources.FindBranchOffice,
                    IconSource = "ico_najdi_pobocku.png",
                    NavigationType = typeof(NajdiPobocku),
                }
            },
            {
                (int)PageTypes.SosCall,
                new PageModel
                {
                    TitleMenu = AppResources.SosCall,
                    IconSource = "ico_sos.png",
                    NavigationType = typeof(SosPage),
                }
            },
            {
                (int)PageTypes.TimeAvailability,
                new PageModel
                {
                    TitleMenu = AppResources.TimeAvailability,
                    IconSource = "ico_dostupnost.png",
                    NavigationType = typeof(CasovaDostupnostPage),
                }
            },
            {
                (int)PageTypes.LinkToWebPage,
                new PageModel
                {
                    TitleMenu = AppResources.LinkToWebPage,
                    IconSource = "ico_web.png",
                    NavigationType = typeof(OdkazNaWebPage),
                }
            },
            {
                (int)PageTypes.LinkToPortal,
                new PageModel
                {
                    TitleMenu = AppResources.LinkToPortal,
                    IconSource = "ico_portal.png",
                    NavigationType = typeof(OdkazNaPortalPage),
                }
            },
            {
                (int)PageTypes.Help,
                new PageModel
                {
                    TitleMenu = AppResources.Help,
                    IconSource = "ico_napoveda.png",
                    NavigationType = typeof(NapovedaPage),
                }
            },
            {
                (int)PageTypes.Setting,
                new PageModel
                {
                    TitleMenu = AppResources.Setting,
                    IconSource = "ico_nastaveni.png",
                    NavigationType = typeof(NastaveniPage),
                }
            }
        };
    }

    #region Public static methods





    /// <summary>
    /// Counts the entries without the first one, giving 20 of the 21 built by InitPageModels.
    /// </summary>
    public static int GetPageModelCount()
    {
        return GetPageModelsList().Count;
    }

    /// <summary>
    /// Requires InitPageModels to have run. Returns null for types without an entry instead of
    /// throwing.
    /// </summary>
    public static PageModel GetPageModel(PageTypes pageType)
    {
        if (PageModels.ContainsKey((int)pageType))
        {
            return PageModels[(int)pageType];
        }

        return null;
    }

    /// <summary>
    /// Works on a fresh list, so removing an item leaves the dictionary intact. The item dropped is
    /// the value enumerated first, which is Favorite as inserted, and an empty dictionary gives an
    /// empty list.
    /// </summary>
    public static List<PageModel> GetPageModelsList()
    {
        List<PageModel> pages = PageModels.Values.ToList();
        if (pages.Count > 0)
        {
            pages.Remove(pages.First());
        }

        return pages;
    }
    #endregion
    /// <summary>
    /// Unlocks every locked entry, shows Logout and SwitchUser, and hides Login. BasicData stays
    /// hidden. The changes last until InitPageModels rebuilds the table.
    /// </summary>
    internal static void UpdatePageModels()
    {
        foreach (int key in
            PageModels.Where(x => x.Value.Locked)
                       .Select(x => x.Key)
                       .ToList())
        {
            PageModels[key].Locked = false;
        }
        PageTypes[] visiblePageTypes = { PageTypes.Logout, PageTypes.SwitchUser };
        foreach (var page in visiblePageTypes)
        {
            PageModels[(int)page].Visible = true;
        }

        PageModels[(int)PageTypes.Login].Visible = false;
    }

    #region Init methods
    /// <summary>
    /// Tables are created right after the instance, before any step such as InitMocks writes to it.
    /// </summary>
    private static void InitDatabase()
    {
        DB = new DbInstance();
        DB.CreateTables();
    }

    /// <summary>
    /// Writes mock health-diary data into DB, so InitDatabase must run first.
    /// </summary>
    private static void InitMocks()
    {
        ZdravotniDenikMock.CreateMock(DB);
    }

    private void InitUsers()
    {
        Users = new Users();
    }

    /// <summary>
    /// Writes true when the key is missing or already true. A stored false is left unchanged.
    /// </summary>
    private void InitInMemory()
    {
        if (Preferences.Get("ReleaseMode", true))
        {
            Preferences.Set("ReleaseMode", true);
        }

        InMemory = new InMemory();
    }
    #endregion

    #region Public methods

    /// <summary>
    /// A full logout reruns Initialize on the given application, which must be this App type, and
    /// rebuilds the users, the page table and the main page.
    /// </summary>
    internal static void Logout(Microsoft.Maui.Controls.Application current)
    {
        ((App)current).Initialize();

    }

    /// <summary>
    /// Replaces only the Users instance. The page table and the main page keep their current state.
    /// </summary>
    internal static void LogoutUser()
    {
        ((App)Application.Current).InitUsers();
    }
    #endregion


    #region Private methods
    private void MeasureRuntime(Stopwatch watch, string titleOfMessage)
    {
        // Restarting after each print makes every message show only the time since the previous
        // measurement.
        System.Console.WriteLine("Measure time {0}: {1} ms", titleOfMessage, watch.ElapsedMilliseconds);
        watch.Restart();
    }

    /// <summary>
    /// Downloads the app's store listing page and takes the first text shaped like [["2.3.1"]],
    /// stripping it to "2.3.1". If that version is newer than the installed one, it asks the user
    /// and opens the listing. A network or parsing exception is written to the console, and startup
    /// goes on.
    /// </summary>
    private async Task CheckForUpdate(string versionNumber)
    {
        try
        {
            string storeVersion = string.Empty;
            string urlToStores = string.Empty;

            using (HttpClient client = new HttpClient())
            {
                urlToStores = $"https://play.google.com/store/apps/details?id=cz.obvefen.LorvaVia";
                var pageSource = await client.GetStringAsync(new Uri($"https://play.google.com/store/apps/details?id=cz.obvefen.LorvaVia"));

                Regex storeRegex = new Regex(@"\[\[""\d+\.\d+\.\d+""\]\]");
                var match = storeRegex.Match(pageSource);
                // The pattern has no capture groups, so there is one group, the whole match, and
                // its Success shows whether anything matched.
                if (match.Groups.Count == 1 && match.Groups[0].Success)
                {
                    storeVersion = match.Value.Replace("[", "").Replace("]", "").Replace("\"", "");
                }
            }

            if (!string.IsNullOrEmpty(storeVersion))
            {
                var isNewer = await CompareVersionStrings(storeVersion);

                if (isNewer)
                {
                    bool answer = await Application.Current.MainPage.DisplayAlert(AppResources.NewVersion, AppResources.VersionUpdateString, AppResources.Update, AppResources.Cancel);
                    if (answer)
                    {
                        await Microsoft.Maui.ApplicationModel.Launcher.OpenAsync(new Uri(urlToStores));
                    }
                }
            }


        }
        catch (Exception exception)
        {
            Console.WriteLine("Chyba při otevírání obchodu: " + exception.Message);
        }

    }

    /// <summary>
    /// Compares numeric parts left to right, for as many parts as the installed version has, and
    /// the first part that differs decides the result. For example, store "2.3.1" against app
    /// "2.2.9" is equal at part 0, and 3 &gt; 2 at part 1 returns true, while equal versions return
    /// false. A non-numeric part makes int.Parse throw, and CheckForUpdate catches that.
    /// </summary>
    private async Task<bool> CompareVersionStrings(string storeVersion)
    {
        string[] versionStoreSplitted = storeVersion.Split('.');
        string[] versionAppSplitted = AppInfo.VersionString.Split('.');
        for (int i = 0; i < versionAppSplitted.Length; i++)
        {
            int storeNumber = int.Parse(versionStoreSplitted[i]);
            int appNumber = int.Parse(versionAppSplitted[i]);

            if (storeNumber > appNumber)
            {
                return true;
            }

            if (storeNumber < appNumber)
            {
                return false;
            }
        }
        return false;
    }




    #endregion
}
