/*
 * Shows one facility's summary items as read-only rows ordered by PeceDatum. The constructor sorts
 * the items, binds the page to itself and starts LoadData. LoadData rebuilds the rows on a task,
 * then announces GetReadOnlyModels so bindings reread it.
 */
using System.Threading.Tasks;
using LorvaVia.Model;
using LorvaVia.Properties;

namespace LorvaVia.View.OsobniUcet;

public partial class Ou_SouhrnListPage
{

    private readonly List<SummaryItemModel> itemList;
    /// <summary>
    /// Each read returns a new copy of the rows.
    /// </summary>
    public IEnumerable<ReadOnlyModel> GetReadOnlyModels => _readOnlyModels.ToList();
    private List<ReadOnlyModel> _readOnlyModels = [];
    private bool isLekarna;

    public Ou_SouhrnListPage(List<SummaryItemModel> list, bool lekarna)
    {

        InitializeComponent();
        itemList = list.OrderBy(o => o.PeceDatum).ToList();
        // Reads the unsorted list's first item, so an empty list throws here.
        Title = list.First().NazevZarizeni;

        isLekarna = lekarna;

        BindingContext = this;

        LoadData();
    }


    private void LoadData()
    {
        Task.Factory.StartNew(l =>
        {
            _readOnlyModels.Clear();
            foreach (SummaryItemModel item in itemList)
            {
                // isLekarna chooses NazevLP or Vykon as the row title.
                _readOnlyModels.Add(new ReadOnlyModel(false)
                {
                    Title = this.isLekarna ? item.NazevLP : item.Vykon,
                    Detail = $"{item.PeceDatum.ToShortDateString()} - {item.Castka} {Properties.Resources.Currency}"
                });
            }
            OnPropertyChanged(nameof(GetReadOnlyModels));
        }, TaskCreationOptions.LongRunning);
    }
}
