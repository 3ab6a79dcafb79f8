/*
 * Builds a three-row menu from the in-memory personal-account data and opens a detail page for the
 * tapped row. The constructor reads `App.InMemory.OsobniUcet.zapocitatelneRPAPoplatky` once, so
 * each row's enabled state reflects that data as it was when the page was created.
 * `Handle_ItemTapped` routes taps by comparing each row's Title with the same constants used to
 * build the rows.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using LorvaVia.Model;

namespace LorvaVia.View.OsobniUcet;

public partial class Ou_ZapocitaneRpDoplatkyPage : ContentPage
{
    #region Definice konstant
    /// <summary>
    /// These titles are both the displayed text and the switch keys in Handle_ItemTapped, so each
    /// row must keep its constant for routing to match.
    /// </summary>
    private const string YEAR = "Rok";
    private const string SURCHARGE_FOR_MEDICAL_TREATMENT = "Doplatek za lék";
    private const string RECOMENDED_RP = "Započítatelné RP";
    #endregion

    #region Properties
    private List<ReadOnlyModel> RecommendedRpAppendicesList { get; set; }
    #endregion

    #region Constructor

    public Ou_ZapocitaneRpDoplatkyPage()
    {
        InitializeComponent();

        #region Create records
        RecommendedRpAppendicesList = new List<ReadOnlyModel>
            {
            new ReadOnlyModel(false) {
                // A null collection shows the no-data text and disables the row; an empty,
                // non-null collection gets a blank Detail but is still disabled.
                Title = YEAR,
                Detail = ( App.InMemory.OsobniUcet.zapocitatelneRPAPoplatky.rok == null ? LorvaVia.Properties.Resources.NoDataForThisYear : "" ),
                IsEnabled = ( App.InMemory.OsobniUcet.zapocitatelneRPAPoplatky.rok != null && App.InMemory.OsobniUcet.zapocitatelneRPAPoplatky.rok.Count > 0 )
            },
            new ReadOnlyModel(false) {
                Title = SURCHARGE_FOR_MEDICAL_TREATMENT,
                Detail = ( App.InMemory.OsobniUcet.zapocitatelneRPAPoplatky.doplatekLek == null ? LorvaVia.Properties.Resources.NoDataForThisYear : "" ),
                IsEnabled = ( App.InMemory.OsobniUcet.zapocitatelneRPAPoplatky.doplatekLek != null && App.InMemory.OsobniUcet.zapocitatelneRPAPoplatky.doplatekLek.Count > 0 )
            },
            new ReadOnlyModel(false) {
                Title = RECOMENDED_RP,
                Detail = ( App.InMemory.OsobniUcet.zapocitatelneRPAPoplatky.zapocitatelnyRP == null ? LorvaVia.Properties.Resources.NoDataForThisYear : "" ),
                IsEnabled = ( App.InMemory.OsobniUcet.zapocitatelneRPAPoplatky.zapocitatelnyRP != null && App.InMemory.OsobniUcet.zapocitatelneRPAPoplatky.zapocitatelnyRP.Count > 0 )
            }
        };

        // The list never changes after this assignment.
        summaryListView.ItemsSource = RecommendedRpAppendicesList;
        #endregion
    }

    #endregion

    #region Členské funkce
    async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        // Taps that carry no item are ignored.
        if (e.Item == null)
            return;

        var item = e.Item as ReadOnlyModel;

        // Disabled rows only clear the highlight and do not navigate.
        if (!item.IsEnabled)
        {
            ((ListView)sender).SelectedItem = null;
            return;
        }

        // A Title matching no case skips navigation but still clears the selection below.
        switch (item.Title)
        {
            case YEAR:

                // The selection is cleared only after the push completes.
                await Navigation.PushAsync(new Ou_RokPage());
                break;

            case SURCHARGE_FOR_MEDICAL_TREATMENT:

                await Navigation.PushAsync(new Ou_DoplatekLekPage());
                break;

            case RECOMENDED_RP:

                await Navigation.PushAsync(new Ou_ZapocitatelnyRPPage());
                break;
        }

        ((ListView)sender).SelectedItem = null;
    }
    #endregion
}
