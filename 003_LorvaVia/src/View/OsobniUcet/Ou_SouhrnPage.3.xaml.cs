using DevExpress.Maui.Editors;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;

namespace LorvaVia.View.OsobniUcet
{
    public partial class Ou_SouhrnPage : ContentPage
    {
        #region Globální proměnné masky

        // Pole s řetězci pro aktuální masky
        string[] monthKeys = { "Masks_F_Hospitalization_Month", "Masks_F_Ambulances_Month", "Masks_F_Medical_Month", "Masks_F_Medicines_Month", "Masks_F_Spa_Month", "Masks_F_Outpatient_Spa_Month", "Masks_F_Abroad_Month", "Masks_F_ReceiptPayment_Month" };
        /// <summary>
        /// Index i of yearKeys pairs with index i of monthKeys, so both arrays must keep the same
        /// length and order; reordering one alone mismatches month and year masks.
        /// </summary>
        string[] yearKeys = { "Masks_F_Hospitalization_Year", "Masks_F_Ambulances_Year", "Masks_F_Medical_Year", "Masks_F_Medicines_Year", "Masks_F_Spa_Year", "Masks_F_Outpatient_Spa_Year", "Masks_F_Abroad_Year", "Masks_F_ReceiptPayment_Year" };

        #endregion Globální proměnné masky

        #region Prvky stránky

        /// <summary>
        /// These fields are assigned only in InitializeComponent, so they stay null until it has
        /// run.
        /// </summary>
        private ComboBoxEdit monthPicker;
        private ComboBoxEdit yearPicker;
        private Label lblCelkemHospitalizace;
        private Label lblCastkaCelkemHospitalizace;
        private Label lblCelkemAmbulance;
        private Label lblCastkaCelkemAmbulance;
        private Label lblCelkemLekarskePripravky;
        private Label lblCastkaCelkemLekarskePripravky;
        private Label lblCelkemLeky;
        private Label lblCastkaCelkemLeky;
        private Label lblCelkemLazne;
        private Label lblCastkaCelkemLazne;
        private Label lblCelkemZahranici;
        private Label lblCastkaCelkemZahranici;
        private Label lblCelkemDoplatky;
        private Label lblCastkaCelkemDoplatky;
        private Grid StkZarizeni;
        private DevExpress.Maui.Controls.SimpleButton btnZarizeni;
        private Grid StkLekarna;
        private DevExpress.Maui.Controls.SimpleButton btnLekarna;
        private Grid StkLeky;
        private DevExpress.Maui.Controls.SimpleButton btnLeky;
        private Grid StkOdbornost;
        private DevExpress.Maui.Controls.SimpleButton btnOdbornost;
        private StackLayout StkTabZarizeni;
        private ListView zarizeniListView;

        #endregion Prvky stránky

        #region Rozvržení stránky

        /// <summary>
        /// Rows are auto-sized pickers, a 1.35-star summary, auto-sized tabs and a 1-star list, so
        /// the summary gets 1.35 parts of the leftover height for every 1 part the list gets.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary();
            Resources.MergedDictionaries.Add(new ViewResources.MainStyles());
            this.SetDynamicResource(BackgroundColorProperty, "WhiteColor");

            Grid grdHlavni = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            grdHlavni.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grdHlavni.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.35, GridUnitType.Star) });
            grdHlavni.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grdHlavni.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grdHlavni.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Výběr měsíce a roku
            StackLayout stkVyber = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(stkVyber, 0);
            Grid.SetRow(stkVyber, 0);

            monthPicker = new ComboBoxEdit { HorizontalOptions = LayoutOptions.FillAndExpand };
            monthPicker.SelectionChanged += monthPicker_SelectedIndexChanged;
            monthPicker.SetDynamicResource(VisualElement.StyleProperty, "ComboBoxEditStyle");
            monthPicker.Margin = new Thickness(0, 0, 5, 0);
            stkVyber.Children.Add(monthPicker);

            yearPicker = new ComboBoxEdit { HorizontalOptions = LayoutOptions.FillAndExpand };
            yearPicker.SelectionChanged += yearPicker_SelectedIndexChanged;
            yearPicker.SetDynamicResource(VisualElement.StyleProperty, "ComboBoxEditStyle");
            stkVyber.Children.Add(yearPicker);

            grdHlavni.Children.Add(stkVyber);

            // Souhrn podle kategorií
            StackLayout stkSouhrn = new StackLayout();
            Grid.SetColumn(stkSouhrn, 0);
            Grid.SetRow(stkSouhrn, 1);

            lblCelkemHospitalizace = new Label();
            lblCastkaCelkemHospitalizace = new Label();
            stkSouhrn.Children.Add(VytvorRadekSouhrnu(lblCelkemHospitalizace, lblCastkaCelkemHospitalizace));

            lblCelkemAmbulance = new Label();
            lblCastkaCelkemAmbulance = new Label();
            stkSouhrn.Children.Add(VytvorRadekSouhrnu(lblCelkemAmbulance, lblCastkaCelkemAmbulance));

            lblCelkemLekarskePripravky = new Label();
            lblCastkaCelkemLekarskePripravky = new Label();
            stkSouhrn.Children.Add(VytvorRadekSouhrnu(lblCelkemLekarskePripravky, lblCastkaCelkemLekarskePripravky));

            lblCelkemLeky = new Label();
            lblCastkaCelkemLeky = new Label();
            stkSouhrn.Children.Add(VytvorRadekSouhrnu(lblCelkemLeky, lblCastkaCelkemLeky));

            lblCelkemLazne = new Label();
            lblCastkaCelkemLazne = new Label();
            stkSouhrn.Children.Add(VytvorRadekSouhrnu(lblCelkemLazne, lblCastkaCelkemLazne));

            lblCelkemZahranici = new Label();
            lblCastkaCelkemZahranici = new Label();
            stkSouhrn.Children.Add(VytvorRadekSouhrnu(lblCelkemZahranici, lblCastkaCelkemZahranici));

            lblCelkemDoplatky = new Label();
            lblCastkaCelkemDoplatky = new Label();
            stkSouhrn.Children.Add(VytvorRadekSouhrnu(lblCelkemDoplatky, lblCastkaCelkemDoplatky));

            grdHlavni.Children.Add(stkSouhrn);

            // Záložky
            Grid grdZalozky = new Grid { HeightRequest = 30 };
            grdZalozky.RowDefinitions.Add(new RowDefinition(GridLength.Star));
            grdZalozky.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            grdZalozky.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            grdZalozky.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            grdZalozky.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            Grid.SetColumn(grdZalozky, 0);
            Grid.SetRow(grdZalozky, 2);

            StkZarizeni = new Grid();
            Grid.SetColumn(StkZarizeni, 0);
            Grid.SetRow(StkZarizeni, 0);
            btnZarizeni = new DevExpress.Maui.Controls.SimpleButton();
            btnZarizeni.Clicked += BtnZarizeni_Clicked;
            btnZarizeni.SetDynamicResource(VisualElement.StyleProperty, "buttonTabStyle");
            btnZarizeni.SetDynamicResource(DevExpress.Maui.Controls.SimpleButton.TextColorProperty, "DarkGreenColor");
            StkZarizeni.Children.Add(btnZarizeni);
            grdZalozky.Children.Add(StkZarizeni);

            StkLekarna = new Grid();
            Grid.SetColumn(StkLekarna, 1);
            Grid.SetRow(StkLekarna, 0);
            StkLekarna.SetDynamicResource(VisualElement.BackgroundColorProperty, "WhiteColor");
            btnLekarna = new DevExpress.Maui.Controls.SimpleButton();
            btnLekarna.Clicked += BtnLekarny_Clicked;
            btnLekarna.SetDynamicResource(VisualElement.StyleProperty, "buttonTabStyle");
            btnLekarna.SetDynamicResource(DevExpress.Maui.Controls.SimpleButton.TextColorProperty, "DarkGreenColor");
            StkLekarna.Children.Add(btnLekarna);
            grdZalozky.Children.Add(StkLekarna);

            StkLeky = new Grid();
            Grid.SetColumn(StkLeky, 2);
            Grid.SetRow(StkLeky, 0);
            StkLeky.SetDynamicResource(VisualElement.BackgroundColorProperty, "WhiteColor");
            btnLeky = new DevExpress.Maui.Controls.SimpleButton();
            btnLeky.Clicked += BtnLeky_Clicked;
            btnLeky.SetDynamicResource(VisualElement.StyleProperty, "buttonTabStyle");
            btnLeky.SetDynamicResource(DevExpress.Maui.Controls.SimpleButton.TextColorProperty, "DarkGreenColor");
            StkLeky.Children.Add(btnLeky);
            grdZalozky.Children.Add(StkLeky);

            StkOdbornost = new Grid();
            Grid.SetColumn(StkOdbornost, 3);
            Grid.SetRow(StkOdbornost, 0);
            StkOdbornost.SetDynamicResource(VisualElement.BackgroundColorProperty, "WhiteColor");
            btnOdbornost = new DevExpress.Maui.Controls.SimpleButton { Margin = new Thickness(0, 0, 15, 0) };
            btnOdbornost.Clicked += BtnOdbornost_Clicked;
            btnOdbornost.SetDynamicResource(VisualElement.StyleProperty, "buttonTabStyle");
            btnOdbornost.SetDynamicResource(DevExpress.Maui.Controls.SimpleButton.TextColorProperty, "DarkGreenColor");
            StkOdbornost.Children.Add(btnOdbornost);
            grdZalozky.Children.Add(StkOdbornost);

            grdHlavni.Children.Add(grdZalozky);

            // Seznam
            StkTabZarizeni = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            Grid.SetColumn(StkTabZarizeni, 0);
            Grid.SetRow(StkTabZarizeni, 3);

            zarizeniListView = new ListView();
            zarizeniListView.ItemTapped += Handle_ItemTapped;
            zarizeniListView.SetDynamicResource(ListView.ItemTemplateProperty, "DetailDataTemplate");
            zarizeniListView.SetBinding(ListView.ItemsSourceProperty, new Binding("GetReadOnlyModels"));
            zarizeniListView.SetDynamicResource(VisualElement.StyleProperty, "ListViewStyle");
            StkTabZarizeni.Children.Add(zarizeniListView);

            grdHlavni.Children.Add(StkTabZarizeni);

            Content = grdHlavni;
        }

        /// <summary>
        /// Each summary row pairs a description label with an amount label; the two labels are
        /// styled here, so callers pass them unstyled.
        /// </summary>
        private static StackLayout VytvorRadekSouhrnu(Label lblPopis, Label lblCastka)
        {
            StackLayout stkRadek = new StackLayout();
            stkRadek.SetDynamicResource(VisualElement.StyleProperty, "stkLabelStyle");
            lblPopis.SetDynamicResource(VisualElement.StyleProperty, "labelInfoStyle");
            stkRadek.Children.Add(lblPopis);
            lblCastka.SetDynamicResource(VisualElement.StyleProperty, "labelSumStyle");
            stkRadek.Children.Add(lblCastka);
            return stkRadek;
        }

        #endregion Rozvržení stránky
    }
}
