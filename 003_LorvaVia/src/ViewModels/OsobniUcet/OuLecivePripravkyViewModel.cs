/*
 * Lists the in-memory medicinal product records in a filterable grid and builds complaint requests
 * from checked rows. It follows the same flow as the outpatient screen. The constructor sets up
 * the facility filter, LoadData fills the grid, and ShowSameIczRecords narrows or restores the
 * grid as checkboxes change. GenerateComplaintForm posts the checked rows and hands back the form
 * URL.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SkiaSharp.Views.Maui;
using SkiaSharp;
using LorvaVia.Extensions;
using LorvaVia.Model;
using LorvaVia.Model.DtoModel;
using LorvaVia.Model.DtoModel.Reklamace;
using LorvaVia.WebService;

namespace LorvaVia.ViewModels.OsobniUcet;
public class OuLecivePripravkyViewModel : OsobniUcetViewModel
{
  private List<LecivePripravky> _gridRecords;
  public List<LecivePripravky> GridRecords
  {
    get => _gridRecords;
    set
    {
      _gridRecords = value;
      OnPropertyChanged();
    }
  }

  /// <summary>
  /// Facility names are deduplicated but, unlike the outpatient list, not sorted. A null source
  /// list gives a filter with no facilities.
  /// </summary>
  public OuLecivePripravkyViewModel()
  {
    try
    {
      FilterModel = new FilterModel(App.InMemory.OsobniUcet.lecivePripravky.Select(s => s.nazevZarizeni).Distinct().ToList());
    }
    catch (ArgumentNullException e)
    {
      FilterModel = new FilterModel(new List<string>());
    }
  }

  public async Task LoadData()
  {
    // Fills the grid with the medicinal product records that pass the current filter, raising the
    // change notification.
    GridRecords = FilterModel.GetFilteredList(App.InMemory.OsobniUcet.lecivePripravky);
  }

  public List<ReadOnlyModel> CreateLecivePripravkyList(LecivePripravky lecivePripravky)
  {
    // Only the product list is checked for null here, not the account object holding it.
    if (App.InMemory.OsobniUcet.lecivePripravky == null)
    {
      return new List<ReadOnlyModel>();
    }

    // Seven label and value rows: the publication date as dd.MM.yyyy and the amount via
    // ToCzCurrency.
    return new List<ReadOnlyModel>()
    {
      new ReadOnlyModel(Properties.Resources.FacilityName, lecivePripravky.nazevZarizeni),
      new ReadOnlyModel(Properties.Resources.NameLp, lecivePripravky.nazevLP),
      new ReadOnlyModel(Properties.Resources.PublicationDate, lecivePripravky.datumVydani.ToString("dd.MM.yyyy")),
      new ReadOnlyModel(Properties.Resources.Location, lecivePripravky.lokalizace),
      new ReadOnlyModel(Properties.Resources.Quantity, lecivePripravky.mnozstvi.ToString()),
      new ReadOnlyModel(Properties.Resources.Amount, lecivePripravky.castka.ToCzCurrency()),
      new ReadOnlyModel(Properties.Resources.Icz, lecivePripravky.icz)
    };
  }

  public void ShowSameIczRecords(string recordsIcz)
  {
    if (GridRecords != null)
    {
      // Example: rows with two ICZ values and one checked row lead to the first branch. The grid
      // shrinks to the clicked ICZ and the filter is disabled.
      var iczCount = GridRecords.Select(x => x.icz).Distinct().Count();
      var recordsChecked = GridRecords.Any(x => x.IsComplaintCheckboxChecked);

      var filteredRecords = new List<LecivePripravky>();

      if (iczCount > 1 & recordsChecked)
      {
        EnableFilter(false);
        filteredRecords = GridRecords.Where(x => x.icz == recordsIcz).ToList();
      }
      else if (iczCount == 1 && !recordsChecked)
      {
        if (FilterModel.SelectedFilter == null)
        {
          EnableFilter(true);
          filteredRecords = FilterModel.GetFilteredList(App.InMemory.OsobniUcet.lecivePripravky);
        }
        else
        {
          EnableComplaintButton(recordsChecked);
          return;
        }
      }
      else
      {
        EnableComplaintButton(recordsChecked);
        return;
      }

      EnableComplaintButton(recordsChecked);
      GridRecords = filteredRecords;
    }
  }

  public async Task<string> GenerateComplaintForm()
  {
    var ws = new WebService.WebService();
    // Rows already complained about are skipped even when checked.
    var records = GridRecords.Where(x => x.IsComplaintCheckboxChecked && x.jizReklamovano == false).ToList();

    if (records.Count > 0)
    {
      var reklamaceRadky = new List<ReklamaceRadek>();

      foreach (var r in records)
      {
        // Each line item uses the product code and name, the price, the date as yyyy-MM-dd and the
        // quantity.
        reklamaceRadky.Add(new ReklamaceRadek
        {
          kod = r.kodLp,
          nazev = r.nazevLP,
          cena = r.castka,
          datum = r.GetDatum.ToString("yyyy-MM-dd"),
          pocet = r.mnozstvi
        });
      }

      // The header takes ICZ, facility and expertise code from the first selected row.
      var reklamaceJson = JsonConvert.SerializeObject(new Reklamace
      {
        idZastup = App.Users.Current.userId.ToString(),
        icz = records.First().icz,
        nazevZZ = records.First().nazevZarizeni,
        odbornost = records.First().odbornostKod,
        radky = reklamaceRadky
      });

      var formularReult = await ws.WsReklamace(reklamaceJson);

      // Returns the response's form URL directly. The result code is not examined.
      return formularReult.ReklamacniFormularUrl;
    }

    // Null here means no row was eligible to send.
    return null;
  }

  public void UncheckedCheckboxes()
  {
    foreach (var record in GridRecords.Where(x => x.IsComplaintCheckboxChecked))
    {
      record.IsComplaintCheckboxChecked = false;
    }
  }
}
