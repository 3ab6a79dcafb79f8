using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LorvaVia.Extensions;
using LorvaVia.Model;
using LorvaVia.Model.DtoModel;
using LorvaVia.Model.DtoModel.Reklamace;
using LorvaVia.Properties;
using LorvaVia.WebService;
using Newtonsoft.Json;

namespace LorvaVia.ViewModels.OsobniUcet
{
    /// <summary>
    /// View model for the personal account's medicine list. GridRecords is what the page shows, and
    /// it is always derived from App.InMemory.OsobniUcet.leky.
    /// </summary>
    public class OuLekyViewModel : OsobniUcetViewModel
    {
        private List<Leky> _gridRecords;
        public List<Leky> GridRecords
        {
            get => _gridRecords;
            set
            {
                // Only assigning a new list raises the change notification, so callers replace the
                // list instead of editing it in place.
                _gridRecords = value;
                OnPropertyChanged(nameof(GridRecords));
            }
        }

        public OuLekyViewModel()
        {
            try
            {
                // The filter choices are the distinct medicine names. A null leky makes Select
                // throw ArgumentNullException, and the filter then has no medicines.
                FilterModel = new FilterModel(App.InMemory.OsobniUcet.leky.Select(s => s.nazevLP).Distinct().ToList());
            }
            catch (ArgumentNullException exception)
            {
                FilterModel = new FilterModel(new List<string>());
            }

        }

        public async Task LoadData()
        {
            // This rebuilds the list from the full in-memory data, which drops any narrowing to
            // one ICZ. There is no await, so it runs synchronously.
            GridRecords = FilterModel.GetFilteredList(App.InMemory.OsobniUcet.leky);
        }

        public List<ReadOnlyModel> CreateLekyList(Leky leky)
        {
            // This guard checks the whole in-memory list, not the item passed in. A null list
            // gives no rows.
            if (App.InMemory.OsobniUcet.leky == null)
            {
                return new List<ReadOnlyModel>();
            }

            return new List<ReadOnlyModel>
            {
                new ReadOnlyModel(Resources.NameLp, leky.nazevLP, isCopyable: false),
                new ReadOnlyModel(Resources.FacilityName, leky.nazevZarizeni, isCopyable: false),
                new ReadOnlyModel(Resources.PublicationDate, leky.datumVydani.ToString("dd.MM.yyyy"), isCopyable: false),
                new ReadOnlyModel(Resources.Quantity, leky.mnozstvi.ToString(), isCopyable: false),
                new ReadOnlyModel(Resources.Amount, leky.castka.ToCzCurrency(), isCopyable: false),
                new ReadOnlyModel(Resources.Icz, leky.icz, isCopyable: false),
                new ReadOnlyModel(Resources.Location, leky.lokalizace, isCopyable: false),
            };
        }

        //Metoda pro zobrazení stejných ICZ při zaškrtnutí checkboxu (pokud jsou v seznamu položek jiné)
        public void ShowSameIczRecords(string recordsIcz)
        {
            // A complaint covers items from a single facility (ICZ). For example, with rows of ICZ
            // A, A and B, ticking an A row leaves only the two A rows and locks the filter.
            if (GridRecords != null)
            {               
                var distinctIczCount = GridRecords.Select(x => x.icz).Distinct().Count();
                var isCheckboxChecked = GridRecords.Any(x => x.IsComplaintCheckboxChecked);
                
                List<Leky> filteredLeky = new List<Leky>();

                //multiple records have to on the list and one record has to be checked
                if ((distinctIczCount > 1) & isCheckboxChecked)
                {
                    // There are several ICZs and at least one tick. The list is narrowed from the
                    // rows currently shown, so an active name filter stays applied.
                    EnableFilter(false);
                    filteredLeky = GridRecords.Where(x => x.icz == recordsIcz).ToList();
                }
                
                //only one record on the list can be unchecked
                else if ((distinctIczCount == 1) && isCheckboxChecked == false)
                {
                    //filter is selected so we don't change the list of records and the button is disabled 
                    if (FilterModel.SelectedFilter == null)
                    {
                        // The last tick was removed while every row shares one ICZ. With no filter
                        // chosen, the full filtered list comes back and the filter is enabled
                        // again.
                        EnableFilter(true);
                        filteredLeky = FilterModel.GetFilteredList(App.InMemory.OsobniUcet.leky);
                    }
                    else
                    {
                        // A filter is chosen, so the list stays as it is and only the button state
                        // follows the ticks.
                        EnableComplaintButton(isCheckboxChecked);
                        return;
                    }
                }
                //the filter button and variable SelectedFilter can not be influenced if one checkbox is selected and we select next one
                //(we can still select only the records with the same icz) 
                else
                {
                    // In every other state, such as a further tick inside an already narrowed
                    // list, the list and the filter are left alone.
                    EnableComplaintButton(isCheckboxChecked);
                    return;
                }
                
                EnableComplaintButton(isCheckboxChecked);
                GridRecords = filteredLeky;
            }
        }

        //zaslani reklamacnich radku aplikaci ZnK fcionalitou WebService
        public async Task<string> GenerateComplaintForm()
        {
            var webService = new WebService.WebService();
            // Only ticked rows that have not yet had a complaint are sent; with none, no form is
            // asked for.
            var revizeList = GridRecords.Where(x => x.IsComplaintCheckboxChecked & x.jizReklamovano == false).ToList();

            if (revizeList.Count > 0)
            {
                List<ReklamaceRadek> reklamaceList = new List<ReklamaceRadek>();

                foreach (var record in revizeList)
                {
                    // The request date comes from GetDatum in yyyy-MM-dd form, not from the
                    // dd.MM.yyyy display of datumVydani.
                    reklamaceList.Add(new ReklamaceRadek
                    {
                        kod = record.kodLp,
                        nazev = record.nazevLP,
                        cena = record.castka,
                        datum = record.GetDatum.ToString("yyyy-MM-dd"),
                        pocet = record.mnozstvi
                    });
                }

                // The facility, its name and its specialty are taken from the first row. This
                // relies on ShowSameIczRecords having kept all ticked rows on one ICZ.
                var reklamation = new Reklamace
                {
                    idZastup = App.Users.Current.userId.ToString(),
                    icz = revizeList.First().icz,
                    nazevZZ = revizeList.First().nazevZarizeni,
                    odbornost = revizeList.First().odbornostKod,
                    radky = reklamaceList
                };

                var generatedReklamaceForm =
                    await webService.WsReklamace(JsonConvert.SerializeObject(reklamation));

                return generatedReklamaceForm.ReklamacniFormularUrl;
            }

            return null;
        }
        
        public void UncheckedCheckboxes()
        {
            // Where is lazy, but the loop changes only the flag and never the list, so the
            // enumeration is not disturbed. The button state is not updated here.
            var checkedRecords = GridRecords.Where(x => x.IsComplaintCheckboxChecked);
            foreach (var record in checkedRecords)
            {
                record.IsComplaintCheckboxChecked = false;
            }
        }
    }
}
