/*
 * Downloads an RSS feed on a worker thread, turns each item into a Novinka, replaces the stored
 * Novinka table with the result and shows up to 30 stored rows through NovinkyModel. A loading
 * overlay is shown before each load and hidden by whichever continuation runs, on success or on
 * fault. Tapping an item that has a link opens its detail page, and tapping one without a link
 * reloads the list.
 */
using System.Net;
using LorvaVia.Model;
using LorvaVia.Model.DBModel;
using LorvaVia.View.Base;
using LorvaVia.WebService;

namespace LorvaVia.View
{
    public partial class NovinkyPage
    {
        List<Novinka> _novinky = new List<Novinka>();

        /// <summary>
        /// Each read returns a fresh copy of _novinky, so the list view sees changes only when
        /// OnPropertyChanged is raised for this name.
        /// </summary>
        public IEnumerable<Novinka> NovinkyModel => _novinky.ToList();

        public NovinkyPage()
        {
            BindingContext = this;
            this.InitializeComponent();

            actualMagazinBtn.Text = Properties.Resources.ActualMagazin;

            InitializeLoadingPage();
            FillListMethod();
        }


        private void FillListMethod()
        {
            ShowLoadingOverlay();

            // FillList runs on a worker thread; both continuations below run on the UI thread this
            // method is called on, where the list is refreshed and the overlay hidden.
            Task<List<Novinka>> getNovinkySession = Task.Run(FillList);
            getNovinkySession.ContinueWith((t) =>
            {
                var conn = App.DB.ConnMain;

                // Old rows are removed before the insert, so the table holds only the latest
                // successful download.
                if (conn.Table<Novinka>().Any())
                {
                    conn.DeleteAll<Novinka>();
                }

                conn.InsertAll(t.Result);


                _novinky.Clear();
                // At most 30 rows are shown, in whatever order the table returns them.
                _novinky.AddRange(conn.Table<Novinka>().Take(30));

                OnPropertyChanged(nameof(NovinkyModel));

                HideLoadingOverlay();

            }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());


            // On a fault, such as the empty-feed exception from FillList, only the overlay is
            // hidden, so the previous list and table stay as they were.
            getNovinkySession.ContinueWith((t) =>
            {
                HideLoadingOverlay();
                return t.Exception;
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private List<Novinka> FillList()
        {
            var client = new WebService.WebService();
            // Result blocks this worker thread until the download ends, and a failure there faults
            // the task started in FillListMethod.
            var feed = client.LoadData<RssFeed>(WebService.WebService.RequestType.GET, "https://www.insurer.example/feed.rss", "", null).Result;

            List<Novinka> noviny = new List<Novinka>();

            for (var i= 0; i < feed.Channel.Items.Count() ; i++)
            {
                var item = feed.Channel.Items.ElementAt(i);

                if (item != null)
                {
                    // A missing date becomes one year before now, in the round-trip format that
                    // DateTime.Parse below reads back under any culture; a missing description is
                    // empty.
                    item.PubDate = !string.IsNullOrEmpty(item.PubDate) ? item.PubDate : DateTime.Now.AddYears(-1).ToString("o");
                    item.Description ??= "";
                    // Detail takes the first 40 decoded characters (fewer if the text is shorter),
                    // appends "..." and then strips paragraph tags, so a 10-character description
                    // still ends in "...".
                    Novinka n = new Novinka() { ID = i, Date = DateTime.Parse(item.PubDate).ToString("dd.MM.yyyy"), Title = WebUtility.HtmlDecode(item.Title), Detail = (WebUtility.HtmlDecode(item.Description)[..Math.Min(40, WebUtility.HtmlDecode(item.Description).Length)] + "...").Replace("<p>", "").Replace("</p>", ""), Link = item.Link };
                    noviny.Add(n);
                }
            }

            if (!noviny.Any())
            {
                throw new ArgumentException("ItemList is Empty");
            }

            return noviny;
        }

        private async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
                return;

            if (e.Item is Novinka novinka)
            {
                if (novinka.Link != null)
                {
                    // Plain http links are upgraded to https before the detail page opens.
                    var linkFix = novinka.Link.Replace("http://", "https://");
                    await Navigation.PushAsync(new NovinkyDetailPage(linkFix));
                }
                else
                {
                    FillListMethod();
                }


                ((ListView)sender).SelectedItem = null;
            }

        }

        private async void actualMagazinBtn_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new MagazinPage());
        }
    }
}
