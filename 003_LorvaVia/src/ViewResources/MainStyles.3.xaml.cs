using LorvaVia.AppBaseResources;

namespace LorvaVia.ViewResources;

public partial class MainStyles : ResourceDictionary
{
    /// <summary>
    /// Loading this dictionary publishes every entry into Application.Current.Resources, not into
    /// this dictionary. Application.Current must therefore already be set when it is built, or the
    /// first assignment throws a NullReferenceException.
    /// </summary>
    public MainStyles()
	{
		// This runs first so the XAML-declared entries exist before the code-added ones. If a code
		// key matches a XAML key in the application resources, the code value replaces it.
		InitializeComponent();

        // Every icon and image is loaded eagerly here, once per construction. A second instance
        // overwrites the same keys with freshly read values instead of failing on duplicates.
        AddPathData();
        
        AddImages();
	}


    /// <summary>
    /// The key strings are the contract with the pages that look these values up. Renaming a key
    /// here without updating those pages leaves the lookups unresolved.
    /// </summary>
    private void AddPathData()
    {
        // The indexer setter adds the key or replaces an existing value. It never throws on a
        // duplicate, unlike Add.
        Application.Current.Resources["IconPath_Profil"] = eShopOnlineData.Paths_Profil;
        Application.Current.Resources["IconPath_Profesionalci"] = eShopOnlineData.Paths_Profesionalci;
        Application.Current.Resources["IconPath_SpasavanjaZivota"] = eShopOnlineData.Paths_SpasavanjaZivota;
        Application.Current.Resources["IconPath_Savjetovanja"] = eShopOnlineData.Paths_Savjetovanja;
        Application.Current.Resources["IconPath_Evideniranja"] = eShopOnlineData.Paths_Evideniranja;
        Application.Current.Resources["IconPath_Alarmi"] = eShopOnlineData.Paths_Alarmi;
        Application.Current.Resources["IconPath_Five"] = eShopOnlineData.Paths_Five;
        Application.Current.Resources["IconPath_Six"] = eShopOnlineData.Paths_Six;
        Application.Current.Resources["IconPath_Seven"] = eShopOnlineData.Paths_Seven;
        Application.Current.Resources["IconPath_Eight"] = eShopOnlineData.Paths_Eight;
        Application.Current.Resources["IconPath_Nine"] = eShopOnlineData.Paths_Nine;
        Application.Current.Resources["IconPath_Ten"] = eShopOnlineData.Paths_Ten;
        Application.Current.Resources["IconPath_Eleven"] = eShopOnlineData.Paths_Eleven;

    }

    /// <summary>
    /// Each entry stores the string returned by Resources_AppBase.GetImageAsString, not an
    /// ImageSource. Consumers must convert it before display.
    /// </summary>
    private void AddImages()
    {
        #region Header_Imges

        // The resource key and the file name often differ; for example, String_Kardiolog_1 reads
        // Medical_Team_1.png. Pages reference the key, so swapping the file changes the picture
        // without touching any page.
        Application.Current.Resources["String_FirstAIDIcon"] = Resources_AppBase.GetImageAsString("First_Aid.png");
        Application.Current.Resources["String_VializarniStomatolog"] = Resources_AppBase.GetImageAsString("Vezilarni_Stomatolog.png");
        Application.Current.Resources["String_Kardiolog_1"] = Resources_AppBase.GetImageAsString("Medical_Team_1.png");
        Application.Current.Resources["String_Kardiolog_2"] = Resources_AppBase.GetImageAsString("Medical_Team_2.png");
        Application.Current.Resources["String_Gynecology"] = Resources_AppBase.GetImageAsString("Header_Club_2.png");
        Application.Current.Resources["String_EKGLayoutHeader"] = Resources_AppBase.GetImageAsString("EKG_Layout_Header_2.png");
        Application.Current.Resources["String_ZdraviNasHeader"] = Resources_AppBase.GetImageAsString("Header_Club_1.png");
        Application.Current.Resources["String_ZdraviCovjekHeader"] = Resources_AppBase.GetImageAsString("Zdravi_Covjek_Header_Layout_2.png");
        Application.Current.Resources["String_VitalParameter"] = Resources_AppBase.GetImageAsString("Vital_Parameters_Header_Image_2.png");
        Application.Current.Resources["String_MedicineInfo"] = Resources_AppBase.GetImageAsString("Medicine_Info_2.png");
        Application.Current.Resources["String_FirstAidInfo"] = Resources_AppBase.GetImageAsString("First_Aid_Info_2.png");
        Application.Current.Resources["String_5_Risk_Factors"] = Resources_AppBase.GetImageAsString("Header_Five_Layout.png");
        Application.Current.Resources["String_DragHere"] = Resources_AppBase.GetImageAsString("Drag_Here_Layout.png");
        Application.Current.Resources["String_DragHereSave"] = Resources_AppBase.GetImageAsString("Drag_Here_Save_Layout.png");
        Application.Current.Resources["String_IkonaOps"] = Resources_AppBase.GetImageAsString("Ikona_OPS_Layout.png");
        Application.Current.Resources["String_P_Loop"] = Resources_AppBase.GetImageAsString("P_Loop_Fit.png");
        Application.Current.Resources["String_Antikoncepcija"] = Resources_AppBase.GetImageAsString("Antikoncepcija_Shadows.png");
        Application.Current.Resources["String_Sono"] = Resources_AppBase.GetImageAsString("Layout_Sono_Shadows.png");
        Application.Current.Resources["String_Mamografija"] = Resources_AppBase.GetImageAsString("Mamografija.png");
        Application.Current.Resources["String_Colonoscopy"] = Resources_AppBase.GetImageAsString("Colonoscopy.png");
        Application.Current.Resources["String_HridaEKG"] = Resources_AppBase.GetImageAsString("Hrida_i_EKG_Layout.png");
        Application.Current.Resources["String_Pluca"] = Resources_AppBase.GetImageAsString("Layout_Pluca.png");
        Application.Current.Resources["String_Biohemija"] = Resources_AppBase.GetImageAsString("Biohemija_HomePage.png");
        Application.Current.Resources["String_PPdna"] = Resources_AppBase.GetImageAsString("PPDNA_Layout_Test_Result.png");
        Application.Current.Resources["String_TumorMarkeri"] = Resources_AppBase.GetImageAsString("Tumor_markers.png");
        Application.Current.Resources["String_Ehokardiografija"] = Resources_AppBase.GetImageAsString("Ehokardiografija_Layout.png");
        
        
        // The file name contains a non-ASCII character, so it must match the stored resource name
        // exactly, including that character.
        Application.Current.Resources["String_ZdraviNasLogo"] = Resources_AppBase.GetImageAsString("Zdravi_Naš.png");
        Application.Current.Resources["String_Balon1"] = Resources_AppBase.GetImageAsString("Balon_1.png");
        Application.Current.Resources["String_Armband"] = Resources_AppBase.GetImageAsString("Armband_2.png");
        Application.Current.Resources["String_Heart"] = Resources_AppBase.GetImageAsString("Heart_3.png");
        Application.Current.Resources["String_Icon_Ordinacija"] = Resources_AppBase.GetImageAsString("Ikona_5.png");
        Application.Current.Resources["String_IkonaZaBelj"] = Resources_AppBase.GetImageAsString("Ikona_Za_Belj.png");
        Application.Current.Resources["String_GlavniLogo"] = Resources_AppBase.GetImageAsString("Glavni_Logo.png");
        Application.Current.Resources["String_Rez"] = Resources_AppBase.GetImageAsString("Rez.png");
        Application.Current.Resources["String_Tube"] = Resources_AppBase.GetImageAsString("Tube_Layout.png");
        Application.Current.Resources["String_Opkoljeni_6_Header"] = Resources_AppBase.GetImageAsString("Six_Sex_Layout.png");
        Application.Current.Resources["String_Opkoljeni_Seven_Header"] = Resources_AppBase.GetImageAsString("Sedam_Savjetovanje_Layout.png");
        Application.Current.Resources["String_Siding_Header"] = Resources_AppBase.GetImageAsString("Siding_Layout.png");
        Application.Current.Resources["String_Clock"] = Resources_AppBase.GetImageAsString("Clock_Layout.png");
        Application.Current.Resources["String_ClockNine"] = Resources_AppBase.GetImageAsString("Clock_9_Layout.png");
        Application.Current.Resources["String_Telephone"] = Resources_AppBase.GetImageAsString("Telephone_Num_Layout.png");
        Application.Current.Resources["String_Menu"] = Resources_AppBase.GetImageAsString("Menu_Header_Layout.png");

        // Carousel slots are keyed by position (One to Four), so reordering these file names
        // reorders the carousel.
        Application.Current.Resources["String_CarouselOne"] = Resources_AppBase.GetImageAsString("Layout_5SavjetovanjaLab.png");
        Application.Current.Resources["String_CarouselTwo"] = Resources_AppBase.GetImageAsString("Layout_Lab.png");
        Application.Current.Resources["String_CarouselThree"] = Resources_AppBase.GetImageAsString("Layout_8VitalneLab.png");
        Application.Current.Resources["String_CarouselFour"] = Resources_AppBase.GetImageAsString("Layout_Tvornica.png");

        #endregion Header_Imges

    }
}
