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
        /// Each read copies the list, so the binding sees a new collection after PropertyChanged.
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

            // The load and both continuations run off the UI thread; nothing here switches back to
            // the main thread before updating the list or overlay.
            Task<List<Novinka>> getNovinkySession = Task.Run(FillList);
            getNovinkySession.ContinueWith((t) =>
            {
                var conn = App.DB.ConnMain;

                // Clearing the table before inserting keeps only the newest successful feed; a
                // failed load never reaches this point.
                if (conn.Table<Novinka>().Any())
                {
                    conn.DeleteAll<Novinka>();
                }

                conn.InsertAll(t.Result);


                _novinky.Clear();
                // At most thirty cached rows are shown.
                _novinky.AddRange(conn.Table<Novinka>().Take(30));

                OnPropertyChanged(nameof(NovinkyModel));

                HideLoadingOverlay();

            }, TaskContinuationOptions.OnlyOnRanToCompletion);


            // Fires only on failure, such as an empty feed, so the overlay is hidden either way.
            getNovinkySession.ContinueWith((t) =>
            {
                HideLoadingOverlay();
                return t.Exception;
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        private List<Novinka> FillList()
        {
            var client = new WebService.WebService();
            var feed = client.LoadData<RssFeed>(WebService.WebService.RequestType.GET, "https://www.insurer.example/feed.rss", "").Result;

            List<Novinka> noviny = new List<Novinka>();

            for (var i= 0; i < feed.Channel.Items.Count() ; i++)
            {
                var item = feed.Channel.Items.ElementAt(i);

                if (item != null)
                {
                    item.PubDate = !string.IsNullOrEmpty(item.PubDate) ? item.PubDate : DateTime.Now.AddYears(-1).ToString("dd.MM.yyyy");
                    // ID is the item's feed index. Detail is the first 40 decoded characters plus
                    // "...", then <p> and </p> are removed, so the visible text can be shorter.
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

            if (e.Item is Novinka link)
            {
                if (link.Link != null)
                {
                    var linkFix = link.Link.Replace("http://", "https://");
                    await Navigation.PushAsync(new NovinkyDetailPage(linkFix));
                }
                else
                {
                    // A tapped item without a link reloads the whole feed instead of navigating.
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
