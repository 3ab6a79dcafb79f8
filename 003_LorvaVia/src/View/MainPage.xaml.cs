/*
 * Hosts the flyout menu and its detail area. The constructor hooks menu selection and sets Detail
 * to a NavigationPage rooted at a page built from the Favorite page model. Selecting an unlocked
 * item pushes a new page of that model's type onto the same stack, then clears the selection and
 * closes the flyout.
 */
using LorvaVia.Model;
using LorvaVia.Utils;
using LorvaVia.Properties;
using LorvaVia.View.Base;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;

namespace LorvaVia.View
{
    public partial class MainPage: FlyoutPage
    {
        #region Constructor

        public MainPage()
        {
            InitializeComponent();

            try
            {
                // Subscribed before the early return below, so the menu still works when no
                // Favorite model exists.
                menuPage.ListView.ItemSelected += OnItemSelected;

                var homePageModel = App.GetPageModel(App.PageTypes.Favorite);
                if (homePageModel == null)
                {
                    return;
                }

                // NavigationType needs a public parameterless constructor, and the title falls
                // back to TitleMenu when TitleNavigation is null.
                var navPage = new NavigationPage((Page)Activator.CreateInstance(homePageModel.NavigationType))
                {
                    CurrentPage =
                    {
                        Title = homePageModel.TitleNavigation ?? homePageModel.TitleMenu
                    },
                    BarTextColor = Color.FromArgb(LorvaVia.Properties.Resources.White),
                    BarBackground = new LinearGradientBrush()
                    {
                        GradientStops = {
                            new GradientStop(Color.FromArgb("#8DC02C"),0),
                            new GradientStop(Color.FromArgb("#016D37"),1f),
                            }
                    },
                };
                 Detail = navPage;
            }
            catch (Exception e)
            {
                // Setup failures are only logged, so the page still appears.
                Console.WriteLine(e);
            }
        }

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Resetting SelectedItem below fires this handler again with null, which this type
            // test skips; locked items are also ignored.
            if (e.SelectedItem is PageModel pageModel && !pageModel.Locked)
            {
                NavigateDetailPage(pageModel);
            }

            ((ListView)sender).SelectedItem = null;
        }
        #endregion
        #region Public methods
        public async void NavigateDetailPage(PageModel pageModel)
        {
            try
            {
                // Expects the app's main page to be a flyout whose Detail is a NavigationPage; any
                // other shape throws and is swallowed below.
                var navPage = (NavigationPage)((FlyoutPage)Application.Current.MainPage).Detail;
                // Without a database connection nothing is pushed, but the flyout still closes.
                if (App.IsDBConnecionAvailable && navPage != null)
                {
                    var page = (Page)Activator.CreateInstance(pageModel.NavigationType);
                    page.Title = pageModel.TitleNavigation ?? pageModel.TitleMenu;

                    await navPage.PushAsync(page);
                }

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    menuPage.ListView.SelectedItem = null;
                    IsPresented = false;
                });
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Dialogs
        public async Task DisplayAlert(string title, string message)
        {
            await DisplayAlert(title, message, LorvaVia.Properties.Resources.OK);
        }
        /// <summary>
        /// Returns true when the accept button is pressed; null button texts fall back to the
        /// resource OK and Cancel strings.
        /// </summary>
        public async Task<bool> DisplayDialog(string title, string message, string okMessage = null, string cancelMessage = null)
        {
            return await DisplayAlert(title, message, okMessage ?? LorvaVia.Properties.Resources.OK, cancelMessage ?? LorvaVia.Properties.Resources.Cancel);
        }
        #endregion
    }
}
