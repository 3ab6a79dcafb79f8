using System;
using System.Linq;
using LorvaVia.Extensions;
using LorvaVia.Interfaces;
using LorvaVia.Model;
using LorvaVia.Model.DtoModel;
using LorvaVia.Properties;
using LorvaVia.Services;

namespace LorvaVia.View.OsobniUcet;

public partial class Ou_SouhrnPage
{
    /// <summary>
    /// Selects which grouping the summary list shows.
    /// </summary>
    private enum LayoutTab
    {
        Zarizeni,
        Lekarna,
        Odbornost,
        Leky
    }

    /// <summary>
    /// Builds one row per facility name with its summed amount for the chosen year; month 0 keeps
    /// the whole year, 1 to 12 narrows it to that month.
    /// </summary>
    private void LoadLekarny(object l)
    {
        var list = zarizeniList
            .Where(w => w.PeceDatum.Year == year)
            .WhereIf(month != 0, w => w.PeceDatum.Month == month)
            .GroupBy(g => g.NazevZarizeni)
            .OrderBy(o => o.Key)
            .Select(s => s.ToList())
            .ToList();

        // The list is cleared first so each call replaces the rows rather than appending to them.
        _readOnlyModels.Clear();

        foreach (var l1 in list)
        {
            // Indexing [0] is valid because GroupBy never yields an empty group.
            _readOnlyModels.Add(new ReadOnlyModel() { Title = l1[0].NazevZarizeni, Detail = $"{l1.Sum(s => s.Castka)} {Resources.Currency}", IsEnabled = true });
        }
        
        // Raised once after the rows are rebuilt, so the binding reads the finished list.
        OnPropertyChanged(nameof(GetReadOnlyModels));
    }

    private void LoadZarizeni(object l)
    {
        var list = lekarnyList
            .Where(w => w.PeceDatum.Year == year)
            .WhereIf(month != 0, w => w.PeceDatum.Month == month)
            .GroupBy(g => g.NazevZarizeni)
            .OrderBy(o => o.Key)
            .Select(s => s.ToList())
            .ToList();


        _readOnlyModels.Clear();
        
        foreach (var plzen in list)
        {
            _readOnlyModels.Add(new ReadOnlyModel()
            {
                Title = plzen[0].NazevZarizeni,
                Detail = $"{plzen.Sum(s => s.Castka)} {Resources.Currency}", IsEnabled = true
            });
        }

        OnPropertyChanged(nameof(GetReadOnlyModels));
    }
    
    private void LoadLeky(object l)
    {
        // Entries whose medicine name contains "kompenzace" are excluded. The match is
        // case-sensitive, and a null NazevLP would throw here.
        var list = lekarnyList
            .Where(w => w.PeceDatum.Year == year && !w.NazevLP.Contains("kompenzace"))
            .WhereIf(month != 0, w => w.PeceDatum.Month == month)
            .GroupBy(g => g.NazevLP)
            .OrderBy(o => o.Key)
            .Select(s => s.ToList())
            .ToList();

        _readOnlyModels.Clear();

        foreach (var l1 in list)
        {
            _readOnlyModels.Add(new ReadOnlyModel() { Title = l1[0].NazevLP, Detail = $"{l1.Sum(s => s.Castka)} {Resources.Currency}", IsEnabled = true});
        }
        
        OnPropertyChanged(nameof(GetReadOnlyModels));
    }

    private void LoadOdbornost(object l)
    {
        // Groups by specialty name, so facilities sharing a specialty are summed together.
        var list = zarizeniList
            .Where(w => w.PeceDatum.Year == year)
            .WhereIf(month != 0, w => w.PeceDatum.Month == month)
            .GroupBy(g => g.NazevOdbornosti)
            .OrderBy(o => o.Key)
            .Select(s => s.ToList())
            .ToList();

        _readOnlyModels.Clear();

        foreach (var l1 in list)
        {
            _readOnlyModels.Add(new ReadOnlyModel { Title = l1[0].NazevOdbornosti, Detail = $"{l1.Sum(s => s.Castka)} {Resources.Currency}"});
        }
        
        OnPropertyChanged(nameof(GetReadOnlyModels));
    }
}
