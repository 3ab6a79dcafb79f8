/*
 * Gathers app-wide constants in one static class: an authorization-method enum, an event-state
 * enum with a Czech title for each state, colors, form titles, web and store links, the local
 * SQLite file name and open flags, validation patterns, date formats, facility field names and
 * button settings. Nearly every member is a compile-time const, so assemblies that reference one
 * copy its value in at build time and must be rebuilt when it changes. VersionMessage,
 * UserIdleTimeMinutes and TitleEUdalostStav are static readonly instead and are assigned when the
 * class is first used.
 */
using System.Collections.Generic;
using LorvaVia.Properties;
using SQLite;

namespace LorvaVia.Properties
{
    public static class Const
    {
        
        /// <summary>
        /// Members take the values 0 to 3 in the order declared, so inserting or reordering one
        /// renumbers those after it for any code that stores or compares the number.
        /// </summary>
        public enum AuthorizationMethod
        {
            Pin,
            Face,
            Gesture,
            Fingerprint
        }
        
        public const int maxSize = 2048;
        
        public const int urlLimit = 2000;

        /// <summary>
        /// The + joins are evaluated at compile time, so this is still a single const string of
        /// space-separated hex byte pairs.
        /// </summary>
        public const string ServicePublicKey =
            "30 82 01 0a 02 82 01 01 00 fa 7d 84 fd 0e 2f 94 e1 36 e6"
            + " af 43 ed 6c e8 c2 5a d0 f9 4a 05 30 99 6d 44 3a 64 c9 39 12 30 6b 05 34 02"
            + " a5 a4 f8 77 63 96 ea 8b 32 49 c2 bd 9c 39 38 28 f7 40 08 8f ac 92 43 c9 1e"
            + " 41 03 f9 f9 13 64 1b 55 67 82 9d 2f 8f 51 cd cd 4a 68 fd f4 73 3e b3 89 9b"
            + " 61 83 dc 9c d2 e3 eb 1c 64 ed 21 b5 e9 8e e5 ed 77 4c 7d 0d ba c7 68 08 53"
            + " fc 62 c5 d3 64 e4 a1 ac 32 9a 1c 60 39 e9 42 6c 2b 48 7f df c0 c6 e7 3e 7c"
            + " a1 ca e2 f0 bb 10 9f 1a e6 59 35 4b c8 f6 e0 0e e4 1f 0e 78 aa 28 79 d9 16"
            + " d5 d0 59 ed 93 de c0 08 f3 e0 cf e4 09 06 a7 69 8d e2 bb 3c 7f f6 23 c9 f4"
            + " 9d ae 40 cf 3f f1 79 d8 d4 3a f4 01 80 26 94 0e c8 04 05 62 62 91 74 7e 8c"
            + " 74 c6 18 33 36 af 44 c2 44 83 e6 45 c6 06 bf 1c 97 f8 ce 86 80 3f 5b cd 45"
            + " 9e c1 0c 07 4d 66 8b 6c 2e 99 e0 2e 6b 78 e6 f9 7b 88 93 a2 b3 02 03 01 00"
            + " 01";


        /// <summary>
        /// Read from Resources once, when the class initializes; a later change in what Resources
        /// returns does not reach this field.
        /// </summary>
        public static readonly string VersionMessage = Resources.VersionMessage;
        /// <summary>
        /// This is static readonly rather than const, so other assemblies read the current value at
        /// run time instead of baking in 5.
        /// </summary>
        public static readonly int UserIdleTimeMinutes = 5;

        public const string ActiveTabColor = "#006D37";
        public const string ToobarGradientStart = "#8DC02C";
        public const string ToolbarGradientEnd = "#016D37";
        /// <summary>
        /// This repeats ActiveTabColor's six digits behind an extra leading pair, the eight-digit
        /// form in which that pair is the alpha channel.
        /// </summary>
        public const string UnselectedTabColor = "#55006d37";

        public const string WhiteColor = "#ffffff";
        public const string BlackColor = "#000000";
        public const string RedColor = "#FF0000";
        public const string Transparent = "#00000000";

        public const string zadostOPrispevek = "Žádost o příspěvek z fondu prevence";
        public const string zadostOPrispevekVojak = "Žádost o příspěvek z programu Rodina vojáka";
        public const string prihlaskaKlub = "Přihláška do Benefit Klubu";
        public const string zadostOpetovneZaslaniKartyBEnefit = "Žádost o opětovné zaslání karty BeneFit Klubu";


        //URL ADRESY ---------------------------------------------------
        public const string NewsFeedEvbeLio = "https://www.insurer.example/feed.rss";
        public const string MagazineEvbeLio = "https://www.insurer.example/zpravodaj";

        public const string SQLiteDBName = "ZnkDbFile.db3";
        public const SQLiteOpenFlags Flags = // open the database in read/write mode
            SQLiteOpenFlags.ReadWrite |
            // create the database if it doesn't exist
            SQLiteOpenFlags.Create;

        /// <summary>
        /// Allows ASCII letters, whitespace and every code point in the range from á up to ž, which
        /// covers more than Czech letters; because of *, an empty string also matches.
        /// </summary>
        public const string RegexText = @"^[a-zA-Zá-žÁ-Ž\s]*$";
        /// <summary>
        /// An empty string matches too, since * allows zero digits.
        /// </summary>
        public const string RegexNumber = @"^[0-9]*$";
        /// <summary>
        /// Accepts an optional leading + followed by 9 to 16 digits and nothing else, so
        /// "+123456789012" passes and "+123 456 789" fails.
        /// </summary>
        public const string RegexPhoneNumber = @"^\+?[0-9]{9,16}$";
        /// <summary>
        /// Accepts five or six characters that are digits or whitespace, such as "12345" or "123
        /// 45"; spaces count toward the length.
        /// </summary>
        public const string RegexPostalCode = @"^[0-9\s]{5,6}$";
        /// <summary>
        /// With no ^ or $ anchors, a match succeeds wherever ten consecutive digits appear,
        /// including inside a longer run of digits.
        /// </summary>
        public const string RegexPersonalIdentificationNumber = @"[0-9]{10}";
        public const string PhoneSosCall = "112";

        public const string PhoneCallCentrum = "+420200000000";


        /// <summary>
        /// Like AuthorizationMethod, the members are numbered 0 to 3 in declared order, and
        /// TitleEUdalostStav keys on each of them.
        /// </summary>
        public enum EUdalostStav { Novy, Aktualni, Absolvovane, Odmitnute };

        /// <summary>
        /// There is one entry per EUdalostStav member, so the indexer finds every defined value; an
        /// integer cast to the enum outside 0 to 3 makes it throw KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<Const.EUdalostStav, string> TitleEUdalostStav = new Dictionary<Const.EUdalostStav, string>
            {
                { Const.EUdalostStav.Novy, "Nový" },
                { Const.EUdalostStav.Aktualni, "Aktuální" },
                { Const.EUdalostStav.Absolvovane, "Absolvované" },
                { Const.EUdalostStav.Odmitnute, "Odmítnuté" }
            };




        // format data a casu v GUI
        public const string DateTimeFormat = "dd.MM.yyyy HH:mm";
        /// <summary>
        /// DateTimeFormat is these two patterns joined by a space; HH shows hours on a 24-hour
        /// clock.
        /// </summary>
        public const string DateFormatShow = "dd.MM.yyyy";
        public const string DateTimeEmpty = "...";
        public const string TimeFormatShow = "HH:mm";


        public const string DeviceIDStorage = "deviceIdStorage";


       
        public const string NewFacilityZipName = @"2020-10-15-facilities.csv.zip";

        public const string FacKategorie = "Kategorie";
        public const string FacIco = "ICO";
        public const string FacNazev1 = "Nazev1";
        public const string FacNazev2 = "Nazev2";
        public const string FacIcz = "ICZ";
        public const string FacIdZZ = "ID_ZZ";
        public const string FacIdAdresy = "ID_adresy";
        public const string FacUlice = "Ulice";
        public const string FacCisloPopisne = "Cislo_popisne";
        public const string FacCisloOrientacni = "Cislo_orientacni";
        public const string FacPSC = "PSC";
        public const string FacObec = "Obec";
        public const string FacTelefon = "Telefon";
        public const string FacGPSdelka = "GPS_delka_DEC";
        public const string FacGPSsirka = "GPS_sirka_DEC";
        public const string FacOrdOdbornost = "OrdOdbornost";
        public const string FacOrdUlice = "OrdUlice";
        public const string FacOrdCisloPopisne = "OrdCislo_popisne";
        public const string FacOrdPSC = "OrdPSC";
        public const string FacOrdObec = "OrdObec";
        public const string FacPoOd1 = "Po_od1";
        public const string FacPoOd2 = "Po_od2";
        public const string FacNeDo2 = "Ne_do2";


        //Vlatnosti tlacitek
        public const int BtnDelayTime = 150;
        /// <summary>
        /// Opacity runs from 0 to 1, so 0.8 leaves a pressed button at 80 percent.
        /// </summary>
        public const double BtnPressOpacity = 0.8;

        // odkazy na EvbeLio
        public const string LinkPortal = "https://mp.insurer.example/portal/";
        public const string LinkEvbeLio = "https://www.insurer.example/";
        public const string LinkFindBrancheOffices = "https://www.insurer.example/seznam-pobocek-a-kontaktnich-mist";
        public const string LinkTimeAvailability = "https://www.insurer.example/mistni-a-casova-dostupnost";


        public const string PrehledPrispevkuNaPrevenciUrl = @"https://www.insurer.example/prispevky-na-prevenci";
        public const string SlevyVBenefitKlubuUrl = @"https://www.insurer.example/benefit-klub";
        public const string PrihlaskaDoBenefitKlubuUrl = @"https://www.insurer.example/prihlaska-od-benefit-klubu";


        /// <summary>
        /// The production service URL names port 443 explicitly and the portal URL leaves it
        /// implicit; for HTTPS both mean the same port.
        /// </summary>
        public const string ServiceUrlProd = @"https://mp.insurer.example:443";
        public const string PortalUrlProd = @"https://mp.insurer.example";

        public const string ServiceUrlTest = @"https://mptest.insurer.example:1443";
        /// <summary>
        /// In the test pair the service and portal URLs are the same string, both on port 1443.
        /// </summary>
        public const string PortalUrlTest = @"https://mptest.insurer.example:1443";

        /// <summary>
        /// Holds the same address as PrehledPrispevkuNaPrevenciUrl, under a separate name.
        /// </summary>
        public const string RefundaceListUrl = @"https://www.insurer.example/prispevky-na-prevenci";


        //Odkazy key ukladani informace ve skladu
        public const string ReleaseMode = "ReleaseMode";


        //App Version --------------------------

        public const string UrlToGooglePlay = @"https://play.google.com/store/apps/details?id=APP_PACKAGE_ID";
        public const string PlayStoreApp = @"market://details?id=APP_PACKAGE_ID";
        public const string UrlToAppStore = @"https://itunes.apple.com/cz/app/zdrav%C3%AD-na-klik/idAPP_STORE_ID?action=write-review";
        public const string AppVersionUrlAppStore = "http://itunes.apple.com/lookup?bundleId=APP_PACKAGE_ID";

        public const string AppStoreVersionUpgrade = @"https://apps.apple.com/cz/app/zdrav%C3%AD-na-klik/idAPP_STORE_ID";
    }
}
