using CommunityToolkit.Maui.Core.Extensions;
using System.Windows.Input;
using LorvaVia.Model;
using LorvaVia.Model.Responses;
using LorvaVia.View.Base;
using LorvaVia.WebService;

namespace LorvaVia.View;

public partial class SchrankaPage : LoadingPage
{
	/// <summary>
	/// The command parameter is cast to SchrankaZadostDetailModel, so the binding must pass that
	/// type or the cast throws InvalidCastException.
	/// </summary>
	public ICommand OpenFileCommand => new Command(parameter => OpenFile((SchrankaZadostDetailModel)parameter));
    public ICommand ShareFileCommand => new Command(parameter => ShareFile((SchrankaZadostDetailModel)parameter));
    private List<SchrankaZadostModel> zadostiList = new List<SchrankaZadostModel>();
    public SchrankaPage()
	{
		InitializeComponent();
        // The page is its own binding context, so the XAML binds to OpenFileCommand and
        // ShareFileCommand on this page.
        this.BindingContext = this;
        this.Title = LorvaVia.Properties.Resources.Inbox;
        this.ShowLoadingOverlay();
        // LoadData is started but not awaited, so the constructor returns while the loading
        // overlay is still shown. LoadData hides the overlay when it finishes or fails.
        LoadData();
    }

    /// <summary>
    /// The list is loaded once, in the constructor; coming back to the page keeps it.
    /// </summary>
    private void SchrankaPage_NavigatedTo(object sender, NavigatedToEventArgs e)
    {
    }

    private async Task LoadData()
    {
        try
        {
            WebService.WebService webService = new WebService.WebService();
            if (!string.IsNullOrEmpty(App.Users.tokens?.accessToken))
            {
                var response = await webService.WsSchrankaSeznam(App.Users.Current.userId, true);
                if (response.Requests != null)
                {
                    zadostiList.AddRange(response.Requests);
                    // Details are fetched one request at a time, one call per request in the list.
                    foreach(var zadost in zadostiList)
                    {
                        var detail = await webService.WsSchrankaDetail(zadost.idSchranka, App.Users.Current.userId, true);
                        zadost.Detail = detail.RequestsDetails;
                    }
                }
            }
            // The list is bound only after every detail has been filled in.
            RequestsList.ItemsSource = zadostiList;
            this.HideLoadingOverlay();
        }
        catch (Exception)
        {
            this.HideLoadingOverlay();
            await DisplayAlert(LorvaVia.Properties.Resources.Error, LorvaVia.Properties.Resources.ErrorLoading, LorvaVia.Properties.Resources.OK);
        }
    }

    private async void OpenFile(SchrankaZadostDetailModel detail)
    {
        try
        {
            ShowLoadingOverlay();
            WebService.WebService webService = new WebService.WebService();
            var document = await webService.WsSchrankaDokument(detail.idDocument, App.Users.Current.userId, true);
            // The cache file is named by document id, for example id 42 gives "42.pdf". Opening
            // the same document again overwrites that file.
            string fileName = detail.idDocument + ".pdf";
            string localFilePath = Path.Combine(FileSystem.CacheDirectory, fileName);
            // document.Data must be Base64. If it is missing or not Base64, Convert.FromBase64String
            // throws, which is caught below.
            File.WriteAllBytes(localFilePath, Convert.FromBase64String(document.Data));
            Microsoft.Maui.Controls.DependencyService.Get<DependencyService.IOpenFile>().Open(localFilePath);
            HideLoadingOverlay();
        }
        catch (Exception ex)
        {
            HideLoadingOverlay();
            await DisplayAlert(LorvaVia.Properties.Resources.Error, LorvaVia.Properties.Resources.ErrorActionTimeout, LorvaVia.Properties.Resources.OK);
        }
    }

    private async void ShareFile(SchrankaZadostDetailModel detail)
    {
        try
        {
            WebService.WebService webService = new WebService.WebService();
            var document = await webService.WsSchrankaDokument(detail.idDocument, App.Users.Current.userId, true);
            // Spaces and path separators in the message become underscores, so the file stays in
            // the cache folder; for example "Lab result 1/2" with id 7 gives "Lab_result_1_2_7.pdf".
            string fileName = string.Format("{0}_{1}.pdf", detail.Message?.Replace(' ', '_').Replace('/', '_').Replace('\\', '_'), detail.idDocument);
            string localFilePath = Path.Combine(FileSystem.CacheDirectory, fileName);
            File.WriteAllBytes(localFilePath, Convert.FromBase64String(document.Data));
            await Share.RequestAsync(new ShareFileRequest
            {
                Title = fileName,
                File = new ShareFile(localFilePath)
            });
        }
        catch (Exception ex)
        {
            await DisplayAlert(LorvaVia.Properties.Resources.Error, LorvaVia.Properties.Resources.ErrorSharingTimeout, LorvaVia.Properties.Resources.OK);
        }
    }

}
