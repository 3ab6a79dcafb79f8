/*
 * Lists the forms a user can submit, fetched from the web service once when the page is built.
 * With an access token, it loads the user's demands and requests, drops benefit-only forms, shows
 * the card-resend form only to benefit members, moves a fixed set of forms to the top and reveals
 * the inbox. Without a token, it shows the anonymous form list unfiltered and in service order.
 * Tapping a card opens that form, and the two buttons open the inbox and a new insurance
 * application.
 */
using LorvaVia.Model;
using LorvaVia.Model.DtoModel;
using LorvaVia.Model.Responses;
using LorvaVia.View.Base;
using LorvaVia.View.Prihlaska;
using LorvaVia.WebService;

namespace LorvaVia.View;

public partial class ZadostiPage : LoadingPage
{
    public ZadostiPage()
    {
        InitializeComponent();
        btnInbox.Text = Properties.Resources.Inbox;
        btnApplication.Text = Properties.Resources.InsuranceApplication;

        ShowLoadingOverlay();
        // The loading overlay shown above stays up until LoadData reaches its last step or fails,
        // and hides it.
        LoadData();
    }

    /// <summary>
    /// Gathers every form that passes the filters, in the order the service returns them; this is
    /// the list shown to users without a token.
    /// </summary>
    List<FormularPageModel> zadostiList = new List<FormularPageModel>();
    /// <summary>
    /// Filled only when signed in: first the preferred forms in the order of formNamesList, then
    /// the remaining forms from zadostiList in their original order.
    /// </summary>
    List<FormularPageModel> upraveneZadostiList = new List<FormularPageModel>();
    /// <summary>
    /// Matched by exact name; forms with these names are left out of the signed-in list and so
    /// never appear on this page.
    /// </summary>
    private List<string> onlyBenefits = new List<string>
    {
        "Přihláška do Benefit Klubu",
        "Žádost o příspěvek z programu Rodina vojáka",
        "Žádost o příspěvek z fondu prevence" 
    };

    private async Task LoadData()
    {
        try
        {
            var ws = new WebService.WebService();

            // The same token test is repeated before sorting, so both branches must agree on
            // whether the user is signed in.
            if (!string.IsNullOrEmpty(App.Users.tokens?.accessToken))
            {          
                FormulareList list = await ws.WsFormulare(App.Users.Current.userId, true);

                if (list.Demands != null)
                {
                    foreach (var item in list.Demands)
                    {
                        // This check is an exact match against onlyBenefits, while the card-resend
                        // test below matches a substring of the name.
                        if (!onlyBenefits.Contains(item.Name))
                        {
                            // The card-resend form is for benefit members only.
                            if (item.Name.Contains("Žádost o opětovné zaslání karty BeneFit Klubu"))
                            {
                                if (App.BenefitMember)
                                    zadostiList.Add(item);
                            }
                            else
                                zadostiList.Add(item);
                        }

                    }
                }

                if (list.Requests != null)
                {
                    foreach (var item in list.Requests)
                    {
                        if (!onlyBenefits.Contains(item.Name))
                        {
                            zadostiList.Add(item);
                        }
                    }
                }

                // Inbox controls are only made visible here; for users without a token they keep
                // whatever visibility the layout gives them.
                btnInbox.IsVisible = true;
                inboxFrame.IsVisible = true;
            }
            else// ve formulářich jsou v seznamu jen formuláře pro nepřihlášeného uživatele
            {
                 FormulareList list = await ws.WsFormulareBezPrihlaseni(true);
                 if (list.Demands != null)
                 {
                     zadostiList.AddRange(list.Demands);
                 }
                 if (list.Requests != null)
                 {
                     zadostiList.AddRange(list.Requests);
                 }
            }

            if (!string.IsNullOrEmpty(App.Users.tokens?.accessToken))
            {
                List<string> formNamesList = new List<string>
                {
                    "Podání změny údajů",
                    "Žádost o vydání průkazu EHIC",
                    "Podání přehledu OSVČ 2019",
                    "Podání přehledu OSVČ 2020",
                    "Žádost o bezdlužnost",
                    "Žádost o výpis uhrazené zdravotní péče",
                    "Prohlášení o dlouhodobém pobytu pojištěnce v cizině"
                };

                // Example: if the service returns A, "Žádost o bezdlužnost", B, "Podání změny
                // údajů", the shown order is "Podání změny údajů", "Žádost o bezdlužnost", A, B.
                foreach (var formItem in formNamesList)
                {
                    var el = zadostiList.FirstOrDefault(element => element.Name == formItem);
                    if (el != null)
                    {
                        upraveneZadostiList.Add(el);
                    }
                }

                upraveneZadostiList.AddRange(zadostiList.Where(f => !formNamesList.Contains(f.Name)));

                foreach (var form in upraveneZadostiList)
                {
                    // The rename changes the shared model object, so the shorter title is what the
                    // list shows and what FormularPage receives on tap.
                    if (form.Name.Equals("Prohlášení o dlouhodobém pobytu pojištěnce v cizině"))
                    {
                        form.Name = "Prohlášení o dlouhodobém pobytu v cizině";                   
                    }
                }

                RequestsList.ItemsSource = upraveneZadostiList;

            }
            else
            {
                RequestsList.ItemsSource = zadostiList;
            }

            HideLoadingOverlay();
        }
        catch (Exception)
        {
            HideLoadingOverlay();
            await DisplayAlert(Properties.Resources.Error, Properties.Resources.ErrorLoading, Properties.Resources.OK);
        }
    }

    private async void RequestsList_ItemTapped(object sender, EventArgs e)
    {
        // Each card's BindingContext is the FormularPageModel it renders, so the tapped Frame
        // yields the form to open.
        var tappedForm = (sender as Frame).BindingContext as FormularPageModel;

        await Navigation.PushAsync(new FormularPage(tappedForm));
    }

    private async void btnInbox_Clicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new SchrankaPage());
    }

    private async void btnApplication_Clicked(object sender, EventArgs e)
    {
        // Opens a new application with a fresh PrihlaskaPojistence, wrapped in P_ZakladniUdaje
        // inside FormPage.
        await Navigation.PushAsync(new FormPage(new P_ZakladniUdaje(new PrihlaskaPojistence())));
    }
}
