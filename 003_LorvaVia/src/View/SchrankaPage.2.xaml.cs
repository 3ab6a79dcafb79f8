using Newtonsoft.Json;
using LorvaVia.Model.Base;
using LorvaVia.Model.Options;
using LorvaVia.Services;
using LorvaVia.View.Base;
using LorvaVia.ViewModel;

namespace LorvaVia.View
{
    public partial class SchrankaPage : LoadingPage
    {
        public SchrankaPage(PageArgModel model)
        {
            // The view model is created before InitializeComponent so XAML bindings resolve
            // against it on first load; OnNavigating is handed over as the navigation callback.
            this.BindingContext = new SchrankaViewModel(model, OnNavigating);

            InitializeComponent();
        }

        private void collection_BindingContextChanged(object sender, EventArgs e)
        {
            // Only the "Veirfikovaný" section key gets a 120 height; every other group collapses
            // to 0.
            if (sender is CollectionView collectionView && collectionView.BindingContext is KeyValuePair<string, IList<SchrankaSection>> item)
                collectionView.HeightRequest = item.Key == "Veirfikovaný" ? 120 : 0;
        }
    }
}
