using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using LorvaVia.Model;
using LorvaVia.Model.Responses;
using LorvaVia.View.Base;
using LorvaVia.WebService;

#nullable enable
namespace LorvaVia.View;
public partial class BenefityPage : LoadingPage
{
  private List<FormularPageModel> benefityList = new List<FormularPageModel>();
  private List<FormularPageModel> serazeneBenefityList = new List<FormularPageModel>();

  public BenefityPage()
  {
    this.InitializeComponent();
    // LoadData is not awaited; it hides this overlay once the list is bound or the load failed.
    this.ShowLoadingOverlay();
    this.LoadData();
  }

  private void addSpecialBenefityPages()
  {
    this.benefityList.Add(new FormularPageModel()
    {
      Name = "Přehled příspěvků na prevenci",
      Url = "https://www.insurer.example/prispevky-na-prevenci"
    });
    this.benefityList.Add(new FormularPageModel()
    {
      Name = "Slevy v BeneFit Klubu",
      Url = "https://www.insurer.example/benefit-klub"
    });
  }

  private async Task LoadData()
  {
    try
    {
      WebService.WebService ws = new WebService.WebService();
      // Signed in only with an access token; a missing one counts as signed out.
      if (!string.IsNullOrEmpty(App.Users.tokens?.accessToken))
      {
        FormulareList formulareList = await ws.WsFormulare(App.Users.Current.userId, true);
        if (formulareList.Demands != null)
          this.benefityList.AddRange(formulareList.Demands);
        if (formulareList.Requests != null)
          this.benefityList.AddRange(formulareList.Requests);
        // The special pages are appended after the server forms, so a server form with the same name
        // is the one the lookup below finds first.
        this.addSpecialBenefityPages();
      }
      else
        this.addSpecialBenefityPages();
      if (!string.IsNullOrEmpty(App.Users.tokens?.accessToken))
      {
        foreach (string benefitName in new List<string>()
        {
          "Žádost o příspěvek z fondu prevence",
          "Žádost o příspěvek z programu Rodina vojáka",
          "Přehled příspěvků na prevenci",
          "Přihláška do BeneFit Klubu",
          "Slevy v BeneFit Klubu",
          "Žádost o opětovné zaslání karty BeneFit Klubu"
        })
        {
          // Only entries whose name exactly matches one in this list are shown, in this list's
          // order (a non-member gets the club's application in place of the card-resend form); the
          // first match wins and names with no match are skipped.
          FormularPageModel benefit = this.benefityList.FirstOrDefault<FormularPageModel>(element => element.Name == benefitName);
          if (benefit != null)
          {
            if (benefit.Name.Equals("Žádost o opětovné zaslání karty BeneFit Klubu"))
            {
              if (!App.BenefitMember)
                benefit = new FormularPageModel()
                {
                  Name = "Přihláška do BeneFit Klubu",
                  Url = "https://www.insurer.example/prihlaska-od-benefit-klubu"
                };
            }
            this.serazeneBenefityList.Add(benefit);
          }
        }
        this.RequestsList.ItemsSource = this.serazeneBenefityList;
      }
      else
        this.RequestsList.ItemsSource = this.benefityList;
      this.HideLoadingOverlay();
    }
    catch (Exception)
    {
      this.HideLoadingOverlay();
      await this.DisplayAlert(Properties.Resources.Error, Properties.Resources.ErrorLoading, Properties.Resources.OK);
    }
  }

  private async void Benefity_Tapped(object sender, EventArgs e)
  {
    // The tapped Frame inherits the item from the CollectionView template as its BindingContext.
    FormularPageModel formItem = (sender as Frame).BindingContext as FormularPageModel;
    await this.Navigation.PushAsync(new FormularPage(formItem));
  }
}
