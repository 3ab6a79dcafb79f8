/*
 * Builds a tile menu that sends the user to other pages. Each tile button is tagged with a page
 * type at construction, and its text and icon come from the page model the app returns for that
 * type. When the page appears with a signed-in user, the first tile is retargeted and three tiles
 * are enabled. A tap on a tile looks up its page model again, swaps in the login page if that
 * model is locked, and asks the main page to show it as the detail page. A toggle swaps which
 * tiles are visible, and six taps on the logo flip the app between release and debug mode.
 */
using LorvaVia.View.Base;
using LorvaVia.CustomRenderers;
using Microsoft.Maui.Layouts;
using Microsoft.AppCenter.Crashes;
using LorvaVia.Properties;

namespace LorvaVia.View
{
    public partial class FavoritePage : BasePage
    {
        /// <summary>
        /// Counts logo taps toward the mode toggle. It is reset to 0 after each toggle, so every
        /// switch needs six fresh taps.
        /// </summary>
        private int imgLogoEvbelioTap = 0;
        /// <summary>
        /// True while the alternate tile set is shown. moreTileBtn_Clicked flips it after swapping
        /// visibility and rows.
        /// </summary>
        private bool nextTiles = false;
        public FavoritePage()
        {
            InitializeComponent();
            InitializeBasePage();

            try
            {
                ButtonInit(btnUzivatel, App.PageTypes.Login);
                ButtonInit(btnAktuality, App.PageTypes.News);
                ButtonInit(btnZdravotniDenik, App.PageTypes.HealthDiary);
                ButtonInit(btnOsobniUcet, App.PageTypes.PersonalAccount);
                ButtonInit(btnPrehledy, App.PageTypes.Reviews);
                ButtonInit(btnPrukazka, App.PageTypes.InsuranceCard);
                ButtonInit(btnPrihlaska, App.PageTypes.Requests);
                ButtonInit(btnLekarVOkoli, App.PageTypes.DoctorNearby);
                ButtonInit(btnSos, App.PageTypes.SosCall);

                // Outside release mode the logo gets the same red background that
                // ChangeDebugProdMode sets when switching to debug, so the mode is visible from
                // launch.
                if (App.InMemory != null && !App.InMemory.ReleaseMode)
                {
                    imgLogoEvbelio.BackgroundColor = Color.FromArgb("#FF0000");
                }
            }
            catch (Exception e)
            {
                // An exception stops the remaining tile setup but still lets the page be
                // constructed, after the error is logged and reported.
                System.Console.WriteLine(e);
                Crashes.TrackError(e);
            }
        }
      
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on each appearance, so the name shown follows whichever user is current at that
            // moment.
            lblJmeno.Text = App.Users.Current.name + " " + App.Users.Current.surname;

            // A user id of -1 is the not-signed-in case here. Otherwise the first tile is
            // retargeted from Login to BasicData and three tiles are enabled.
            if (App.Users.Current.userId != -1)
            {
                ButtonInit(btnUzivatel, App.PageTypes.BasicData);
                btnPrehledy.EnableButton = true;
                btnPrukazka.EnableButton = true;
                btnOsobniUcet.EnableButton = true;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        /// <summary>
        /// Blank tiles show only their image and skip the page-model lookup. If GetPageModel
        /// returns null, the tile keeps whatever text and icon it already had.
        /// </summary>
        public void ButtonInit(CustomTileButton button, App.PageTypes pageType)
        {
            //nastavení button property
            button.PageType = pageType;

            if (button.PageType == App.PageTypes.Blank)
            {
                button.OnlyImage = true;
                return;
            }

            Model.PageModel pageData = App.GetPageModel(pageType);

            //nastavení text a icon button property
            if (pageData != null)
            {
                button.Text = pageData.TitleMenu;
                button.Icon = pageData.IconSource;
            }
        }

        private async void ChangeDebugProdMode(object sender, System.EventArgs e)
        {
            imgLogoEvbelioTap++;
            // The counter starts at 0, so taps 1 to 5 do nothing and tap 6 toggles the mode and
            // resets the count.
            if (imgLogoEvbelioTap > 5)
            {
                if (App.InMemory.ReleaseMode)
                {
                    App.InMemory.ReleaseMode = false;
                    imgLogoEvbelio.BackgroundColor = Color.FromArgb("#FF0000");
                    await DisplayAlert(LorvaVia.Properties.Resources.DebugMode, null, LorvaVia.Properties.Resources.OK);
                }
                else
                {
                    App.InMemory.ReleaseMode = true;
                    imgLogoEvbelio.BackgroundColor = Color.FromArgb("#00000000");
                    await DisplayAlert(LorvaVia.Properties.Resources.ReleaseMode, null, LorvaVia.Properties.Resources.OK);
                }
                imgLogoEvbelioTap = 0;
            }
        }

        private async void ButtonTaped(object sender, System.EventArgs e)
        {
            try
            {
                var btnTaped = (CustomTileButton)sender;
                // Disabling the tile blocks repeat taps until the delay below ends, so one tap
                // gives one navigation.
                btnTaped.IsEnabled = false;

                //zruší bílou barvu textu tlačítka
                Color prevBtnColor = btnTaped.TextColor;
                btnTaped.TextColor = Color.FromArgb(LorvaVia.Properties.Resources.ArmyGreen);

                //změní zobrazenou stránku
                Model.PageModel curpage = App.GetPageModel(btnTaped.PageType);
                // Locked pages are not opened directly; the login page is shown in their place.
                if (curpage.Locked)
                {
                    curpage = App.GetPageModel(App.PageTypes.Login);
                }

                // The cast expects the application's main page to be a MainPage, which performs
                // the detail navigation.
                MainPage mainPage = (MainPage)Microsoft.Maui.Controls.Application.Current.MainPage;
                mainPage.NavigateDetailPage(curpage);

                // The original text color and enabled state are restored only after
                // Const.BtnDelayTime has passed.
                await Task.Delay(Const.BtnDelayTime);
                btnTaped.TextColor = prevBtnColor;
                btnTaped.IsEnabled = true;
            }
            catch(Exception  ex)
            {
                return;
            }            
        }

        private void Benefity_Tapped(object sender, System.EventArgs e)
        {
            // Benefits navigation skips the lock check and the disable-and-delay step that
            // ButtonTaped applies.
            Model.PageModel curpage = App.GetPageModel(App.PageTypes.Benefits);
            MainPage mainPage = (MainPage)Microsoft.Maui.Controls.Application.Current.MainPage;
            mainPage.NavigateDetailPage(curpage);
        }

        private void moreTileBtn_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The first press hides three tiles, moves three tiles from row 3 up to row 2 and
                // shows three others. The next press reverses each of those changes.
                if (!nextTiles)
                {
                    moreTileBtn.Source = "ico_combo_box_arrow_up.png";
                    btnUzivatel.IsVisible = false;
                    btnPrihlaska.IsVisible = false;
                    btnPrukazka.IsVisible = false;

                    Grid.SetRow(btnOsobniUcet, 2);
                    Grid.SetRow(btnPrehledy, 2);
                    Grid.SetRow(btnZdravotniDenik, 2);

                    btnLekarVOkoli.IsVisible = true;
                    btnAktuality.IsVisible = true;
                    btnSos.IsVisible = true;

                    nextTiles = true;
                }
                else
                {
                    moreTileBtn.Source = "select_arrow.png";
                    btnUzivatel.IsVisible = true;
                    btnPrihlaska.IsVisible = true;
                    btnPrukazka.IsVisible = true;

                    Grid.SetRow(btnOsobniUcet, 3);
                    Grid.SetRow(btnPrehledy, 3);
                    Grid.SetRow(btnZdravotniDenik, 3);

                    btnLekarVOkoli.IsVisible = false;
                    btnAktuality.IsVisible = false;
                    btnSos.IsVisible = false;

                    nextTiles = false;
                }
            }
            catch (Exception ex)
            {
                return;
            }

        }
    }
}
