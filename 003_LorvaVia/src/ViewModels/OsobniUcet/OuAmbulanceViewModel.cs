/*
 * Lists the in-memory outpatient and transport records in a filterable grid and turns checked rows
 * into a complaint request. The constructor builds the facility filter and LoadData fills the grid
 * through it. ShowSameIczRecords runs when checkboxes change: it narrows the grid to one ICZ and
 * locks the filter, or restores the filtered list. GenerateComplaintForm sends the checked rows to
 * the web service and returns the form URL. UncheckedCheckboxes clears the selection afterwards.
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
public class OuAmbulanceViewModel : OsobniUcetViewModel
{
  private List<AmbulanceDoprava> _gridRecords;

  public List<AmbulanceDoprava> GridRecords
  {
    get => _gridRecords;
    set
    {
      _gridRecords = value;
      OnPropertyChanged();
    }
  }

  /// <summary>
  /// The facility list comes out sorted and without duplicates. A missing source list gives a
  /// filter with no facilities.
  /// </summary>
  public OuAmbulanceViewModel()
  {
    try
    {
      FilterModel = new FilterModel(App.InMemory.OsobniUcet.ambulanceDoprava
          .OrderBy(o => o.nazevZarizeni).Select( s => s.nazevZarizeni).Distinct().ToList());
    }
    catch (ArgumentNullException e)
    {
      FilterModel = new FilterModel(new List<string>());
    }
  }

  public async Task LoadData()
  {
    // Replaces the grid with the in-memory records that pass the current filter. Going through the
    // setter raises the change notification for the view.
    GridRecords = FilterModel.GetFilteredList(App.InMemory.OsobniUcet.ambulanceDoprava);
  }

  public List<ReadOnlyModel> CreateAmbulanceList(AmbulanceDoprava ambulanceDoprava)
  {
    // Guards against no loaded account or no outpatient list, and returns no rows to show.
    if (App.InMemory.OsobniUcet == null || App.InMemory.OsobniUcet.ambulanceDoprava == null)
    {
      return new List<ReadOnlyModel>();
    }

    // Nine label and value rows for a detail view. The care date is shown as dd.MM.yyyy and the
    // amount goes through ToCzCurrency.
    return new List<ReadOnlyModel>()
    {
      new ReadOnlyModel(Properties.Resources.FacilityName, ambulanceDoprava.nazevZarizeni),
      new ReadOnlyModel(Properties.Resources.WorkplaceExpertiseCode, ambulanceDoprava.kodOdbornostiPracoviste),
      new ReadOnlyModel(Properties.Resources.WorkplaceExpertise, ambulanceDoprava.odbornostNazev),
      new ReadOnlyModel(Properties.Resources.CareDate, ambulanceDoprava.peceDatum.ToString("dd.MM.yyyy")),
      new ReadOnlyModel(Properties.Resources.ActName, ambulanceDoprava.nazevVykonu),
      new ReadOnlyModel(Properties.Resources.Lokalization, ambulanceDoprava.lokalizace),
      new ReadOnlyModel(Properties.Resources.Quantity, ambulanceDoprava.mnozstvi.ToString()),
      new ReadOnlyModel(Properties.Resources.Amount, ambulanceDoprava.castka.ToCzCurrency()),
      new ReadOnlyModel(Properties.Resources.Icz, ambulanceDoprava.icz)
    };
  }

  public void ShowSameIczRecords(string recordsIcz)
  {
    if (GridRecords != null)
    {
      // Both values are taken from the grid before any change. Example: rows from two ICZ values
      // with one row checked gives iczCount 2 and recordsChecked true.
      var iczCount = GridRecords.Select(x => x.icz).Distinct().Count();
      var recordsChecked = GridRecords.Any(x => x.IsComplaintCheckboxChecked);

      var filteredRecords = new List<AmbulanceDoprava>();

      // With several ICZ values and a checked row, the filter is locked and only rows sharing the
      // clicked ICZ stay. This means a later complaint covers a single ICZ.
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
          filteredRecords = FilterModel.GetFilteredList(App.InMemory.OsobniUcet.ambulanceDoprava);
        }
        else
        {
          // A facility filter is selected, so the grid is left as it is and only the button state
          // is updated.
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
    // Only rows that are checked and not already complained about go into the request.
    var records = GridRecords.Where(x => x.IsComplaintCheckboxChecked && x.jizReklamovano == false).ToList();

    if (records.Count > 0)
    {
      var reklamaceRadky = new List<ReklamaceRadek>();

      foreach (var r in records)
      {
        reklamaceRadky.Add(new ReklamaceRadek
        {
          kod = r.kodVykonu,
          nazev = r.nazevVykonu,
          cena = r.castka,
          datum = r.GetDatum.ToString("yyyy-MM-dd"),
          pocet = r.mnozstvi
        });
      }

      // ICZ, facility name and expertise for the header are taken from the first selected row. The
      // rows themselves become the line items.
      var reklamaceJson = JsonConvert.SerializeObject(new Reklamace
      {
        idZastup = App.Users.Current.userId.ToString(),
        icz = records.First().icz,
        nazevZZ = records.First().nazevZarizeni,
        odbornost = records.First().kodOdbornostiPracoviste,
        radky = reklamaceRadky
      });
      var formularReult = await ws.WsReklamace(reklamaceJson);

      // The form URL is returned only for an Ok result code. Any other code, like an empty
      // selection, yields null.
      if (formularReult.resultCode == Model.Responses.ErrorCode.Ok)
      {
        return formularReult.ReklamacniFormularUrl;
      }
    }

    return null;
  }

  public void UncheckedCheckboxes()
  {
    // Only the flag on each record changes. GridRecords is not reassigned, so its own change
    // notification is not raised.
    foreach (var bDoprava in GridRecords.Where(x => x.IsComplaintCheckboxChecked))
    {
      bDoprava.IsComplaintCheckboxChecked = false;
    }
  }
}
