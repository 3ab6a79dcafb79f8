/*
 * Shows the current user's attending doctors and builds display data for a single doctor. On
 * construction, each capitation record in the in-memory personal account passes its parsed ICZ to
 * Database.DbInstance.addToAttendingDoctors. Each time the page appears, the list is reloaded from
 * the main database. Tapping a row opens the detail page, and the static helpers turn a doctor
 * into label/value rows with opening hours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LorvaVia.Model;
using LorvaVia.Model.DBModel;
using LorvaVia.Model.DtoModel;
using LorvaVia.View.Base;
using SQLiteNetExtensions.Extensions;
using Ordinace = LorvaVia.Model.DBModel.Ordinace;

namespace LorvaVia.View.OsetrujiciLekari;

public partial class OsetrujiciLekariPage : LoadingPage
{
	public OsetrujiciLekariPage()
	{
		InitializeComponent();
		Title = Properties.Resources.AttendingDoctors;
     importDoctors();
   }
   
   protected override void OnAppearing()
   {
		// This runs on every appearance, so doctors added on the add page show up after returning.
		// If the user has no record, the ?. leaves ItemsSource null.
		lstLekari.ItemsSource = App.DB.ConnMain.FindWithChildren<OsetrujiciLekariUzivatele>(App.Users.Current.userId) ?.lekari;
	}

   private void importDoctors()
    {
     if(App.InMemory.OsobniUcet != null && App.InMemory.OsobniUcet.kapitace != null &&
          App.InMemory.OsobniUcet.kapitace.Any())
      {
       foreach (Kapitace k in App.InMemory.OsobniUcet.kapitace)
        {
         // int.Parse throws on an empty or non-numeric icz, and that throw would escape the
         // constructor.
         Database.DbInstance.addToAttendingDoctors(int.Parse(k.icz),true);
      }

    }
   }

   private async void btnAdd_Clicked(object sender, EventArgs e)
   {
		 await Navigation.PushAsync(new PridaniOsetrujicihoLekarePage());
	}

   private async void lstLekari_ItemTapped(object sender, ItemTappedEventArgs e)
   {
    if (e.Item == null)
     return;
    
    var selectedItem = e.Item as LekarVOkoli;

    await Navigation.PushAsync(new OsetrujiciLekariDetail(selectedItem, true  
                                                                        ));

    ((ListView)sender).SelectedItem = null;
   }

   public static List<ReadOnlyModel> CreateLekarList(LekarVOkoli lekar)
   {
     if (lekar == null)
       return new List<ReadOnlyModel>();

     List<ReadOnlyModel> lekarData = new List<ReadOnlyModel>();

     //název provozovny, pokud je dán; nikoliv jméno poskytovatele
     if (!string.IsNullOrEmpty(lekar.nazev2))
                  lekarData.Add(new ReadOnlyModel(Properties.Resources.FacilityName, lekar.nazev2, true));

     lekarData.AddRange(new List<ReadOnlyModel>()
      {
       new ReadOnlyModel(Properties.Resources.CRN, lekar.ico, true),
       new ReadOnlyModel(Properties.Resources.Icz,lekar.icz, true),
       new ReadOnlyModel(Properties.Resources.Street,lekar.ulice, true),
       new ReadOnlyModel(Properties.Resources.ZIP,lekar.psc, true),
       new ReadOnlyModel(Properties.Resources.City,lekar.obec, true)
      });
     
     // Each office adds a name row and an address row, then one row per day.
     foreach(Ordinace ordinace in lekar.ordinace)
     {
       lekarData.AddRange(new List<ReadOnlyModel>() 
       {
        new ReadOnlyModel(Properties.Resources.Office, ordinace.nazev, true),
        new ReadOnlyModel(Properties.Resources.Address, $"{ordinace.adresa.ulice} {ordinace.adresa.cisloPopisne}, {ordinace.adresa.psc}, {ordinace.adresa.obec}", true)
       });

       foreach(Dny den in ordinace.dny)
       {
         // A day is listed only if it has at least one opening time.
         if (den.otevrenoOd1?.Length > 0 || den.otevrenoOd2?.Length > 0)
          lekarData.Add(new ReadOnlyModel(den.nazevDne, getOpeningHours(den), true));
       }
       
     }

     return lekarData;

   }

   public static string getOpeningHours(Dny den)
   {
    var hoursFormat = new StringBuilder();
    // Example: "8:00"–"12:00" and "13:00"–"16:00" give "8:00 - 12:00, 13:00 - 16:00". Only a
    // second range gives "13:00 - 16:00", and a null den gives "".
    if (den?.otevrenoOd1?.Length > 0)
     {
       hoursFormat.Append($"{den.otevrenoOd1} - {den.otevrenoDo1}");
       if (den.otevrenoOd2?.Length > 0)
        hoursFormat.Append(", ");
     }
    if (den?.otevrenoOd2?.Length > 0)
     hoursFormat.Append($"{den.otevrenoOd2} - {den.otevrenoDo2}");

    return hoursFormat.ToString();

   }


}
