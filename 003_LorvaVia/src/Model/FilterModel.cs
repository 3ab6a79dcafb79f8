/*
 * Holds the filter choice and sort order for personal-account lists and applies them. The
 * constructor takes the filter options and puts an "all" entry at the top. GetFilteredList then
 * narrows a list of account items by the selected name and sorts it by the chosen key. The three
 * selection properties are public state that is read on each call.
 */
using LorvaVia.Model.Base;
using LorvaVia.Model.DtoModel;
using LorvaVia.Properties;
using LorvaVia.ViewModels.OsobniUcet;

namespace LorvaVia.Model;

public class FilterModel
{
    public enum SortType
    {
        Datum,
        Zarizeni,
        Leky,
        Castka,
    }

    public string SelectedFilter { get; set; }
    public SortType SelectedSortType { get; set; }
    public bool IsSortAscending { get; set; }

    public List<string> FilterList { get; set; }

    public FilterModel(List<string> list)
    {
        // The list is stored by reference, so the Insert below also changes the caller's list.
        // Building a second FilterModel from the same list adds a second "all" entry.
        FilterList = list;
        // The caller's type is read from the stack: only OuLekyViewModel (the medicines list) gets
        // the all-medications entry and every other caller gets all facilities. Calling this
        // through a helper or wrapper changes which entry is used.
        if(new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().ReflectedType.ToString().Equals(typeof(OuLekyViewModel).FullName))
        {
            FilterList.Insert(0, Resources.AllMedication);
        } else
        {
            FilterList.Insert(0, Resources.AllFacility);
        }
    }

    /// <summary>
    /// Filtering matches the full name of the list's runtime type, such as List of Leky, against
    /// each item type's full name. LecivePripravky, AmbulanceDoprava and Kapitace lists are
    /// filtered by nazevZarizeni, Leky lists by nazevLP, and lists of any other type are only
    /// sorted. Results are new lists.
    /// </summary>
    public List<T> GetFilteredList<T>(List<T> list) where T : BaseOsobniUcetItem
    {
        if(!string.IsNullOrEmpty(SelectedFilter))
        {
            var type = list.GetType();
            if(type.FullName.Contains(typeof(LecivePripravky).FullName) || type.FullName.Contains(typeof(AmbulanceDoprava).FullName) || type.FullName.Contains(typeof(Kapitace).FullName))
                list = list.Where(w => w.nazevZarizeni == SelectedFilter).ToList();

            if (type.FullName.Contains(typeof(Leky).FullName))
                list = list.Where(w => w.nazevLP == SelectedFilter).ToList();
        }

        switch(SelectedSortType)
        {
            case SortType.Datum:
                list = IsSortAscending ? list?.OrderBy(o => o.GetDatum)?.ToList() : list?.OrderByDescending(o => o.GetDatum)?.ToList();
                break;
            case SortType.Zarizeni:
                list = IsSortAscending ? list?.OrderBy(o => o.nazevZarizeni)?.ToList() : list?.OrderByDescending(o => o.nazevZarizeni)?.ToList();
                break;
            case SortType.Castka:
                list = IsSortAscending ? list?.OrderBy(o => o.GetCastka)?.ToList() : list?.OrderByDescending(o => o.GetCastka)?.ToList();
                break;
            case SortType.Leky:
                list = IsSortAscending ? list?.OrderBy(o => o.nazevLP)?.ToList() : list?.OrderByDescending(o => o.nazevLP)?.ToList();
                break;
        }

        return list;
    }

}
