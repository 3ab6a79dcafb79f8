/*
 * Displays help HTML embedded in the assembly. The constructor reads the resource on a background
 * task and publishes it through the bound HtmlSource property. The loading overlay is hidden once
 * that task ends, whether the read succeeded or failed.
 */
using System.Reflection;
using LorvaVia.View.Base;

namespace LorvaVia.View;

public partial class NapovedaPage : LoadingPage
{
    public HtmlWebViewSource HtmlSource { get; set; }

    public NapovedaPage()
    {
        BindingContext = this;
        InitializeComponent();
        InitializeLoadingPage();

        Title = Properties.Resources.Help;

        Assembly assembly = typeof(App).GetTypeInfo().Assembly;
        string assemblyName = assembly.GetName().Name;
        string filePath = $"{assemblyName}.Files.help.html";

        ShowLoadingOverlay();
         
        Task.Factory.StartNew( async (filePath) =>
        {
            using (Stream htmlEmbedded = assembly.GetManifestResourceStream(filePath as string))
            {
                // A missing resource leaves HtmlSource null, so the WebView stays empty.
                if (htmlEmbedded != null)
                {
                    using (var htmlReader = new StreamReader(htmlEmbedded))
                    {
                        string html = await htmlReader.ReadToEndAsync();
                        HtmlSource = new HtmlWebViewSource { Html = html, BaseUrl = $"{assemblyName}.View" };
                        // HtmlSource is an auto-property, so the change notification is raised by
                        // hand for the binding to pick up the new value.
                        base.OnPropertyChanged("HtmlSource");
                    }
                }
            }
        }, filePath, TaskCreationOptions.LongRunning).Unwrap().ContinueWith(t =>
        {
            // Unwrap makes this wait for the async lambda's own completion rather than only its
            // start.
            HideLoadingOverlay();
        });
    }
}
