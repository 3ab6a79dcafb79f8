/*
 * Builds a scrolling page of a person's basic data in code, fills it from the model held on App,
 * then asks the web service about a debt. Every field binds through a "BindingContext." path on
 * the page itself, so assigning a new context object refreshes them all. InitializeComponent must
 * run before LoadData, because it creates the address views and the debt row that LoadData writes
 * to.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using LorvaVia.View.Base;
using LorvaVia.View.CustomElements;
using LorvaVia.ViewResources;
using LorvaVia.Model.Responses;

namespace LorvaVia.View;

public partial class ZakladniUdajePage : LoadingPage
{
    private ZakladniUdajePage ZakladniUdaje;
    private InfoItemView InsuranceNumberLabel;
    private AdressView MainAdress;
    private AdressView SecondaryAdress;
    private InfoItemBoolView DeptView;

    public ZakladniUdajePage()
    {
        InitializeComponent();
        LoadData();
    }

    /// <summary>
    /// Shows the basic data loaded at sign-in and asks the service whether the person has a debt;
    /// the debt row appears once that answer has come.
    /// </summary>
    private async void LoadData()
    {
        var model = App.zakladniUdajeModel;
        MainAdress.Adress = model.Adress;
        SecondaryAdress.Adress = model.DeliveryAdress;
        // The list gets 40 units of height per legal representative, so 3 representatives give
        // 120. Dept starts as null until the service answers.
        BindingContext = new { Model = model, Dept = (DluhModel)null, ListHeightRequest = model.LegalRepresentatives.Count * 40 };

        ShowLoadingOverlay();
        var dept = await new WebService.WebService().WsDluh(App.Users.Current.userId, false);
        HideLoadingOverlay();
        // On any other result code, the debt row stays hidden and the first context remains in
        // place.
        if (dept.resultCode == ErrorCode.Ok)
        {
            BindingContext = new { Model = model, Dept = dept, ListHeightRequest = model.LegalRepresentatives.Count * 40 };
            DeptView.IsVisible = true;
        }
    }

    private void InitializeComponent()
    {
        var resources = new ResourceDictionary();
        resources.MergedDictionaries.Add(new Constants());
        resources.MergedDictionaries.Add(new MainStyles());
        Resources = resources;
        this.SetDynamicResource(BackgroundColorProperty, "WhiteColor");

        BoxView CreateSeparator(LayoutOptions horizontalOptions)
        {
            var separator = new BoxView { HeightRequest = 1, HorizontalOptions = horizontalOptions };
            separator.SetDynamicResource(BoxView.ColorProperty, "GrayColor");
            return separator;
        }

        TitleView CreateTitle(string text, LayoutOptions horizontalOptions)
        {
            var title = new TitleView { VerticalOptions = LayoutOptions.Center, HorizontalOptions = horizontalOptions };
            title.SetValue(TitleView.TextProperty, text);
            return title;
        }

        AdressView CreateAddress(string text)
        {
            var address = new AdressView { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Fill };
            address.SetValue(AdressView.TextProperty, text);
            return address;
        }

        InfoItemView CreateInfoItem(string label, string path)
        {
            var item = new InfoItemView { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Fill };
            item.SetValue(InfoItemView.LabelProperty, label);
            item.SetBinding(InfoItemView.TextProperty, new Binding(path, source: this));
            return item;
        }

        InfoItemBoolView CreateInfoItemBool(string label, string path)
        {
            var item = new InfoItemBoolView { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
            item.SetValue(InfoItemBoolView.LabelProperty, label);
            item.SetBinding(InfoItemBoolView.TextProperty, new Binding(path, source: this));
            return item;
        }

        Label CreateSubTextLabel()
        {
            var label = new Label { Margin = new Thickness(5, 0, 0, 0), FontFamily = "PoppinsSemiBold", FontSize = 15 };
            label.SetDynamicResource(Label.TextColorProperty, "GrayInfoSubText");
            return label;
        }

        var content = new StackLayout();

        var header = new StackLayout { Orientation = StackOrientation.Horizontal };
        header.Children.Add(new Image
        {
            Source = ImageSource.FromFile("ico_zakladni_udaje_user.png"),
            WidthRequest = 20,
            HeightRequest = 20
        });
        var fullNameLabel = new Label { FontSize = 15, FontAttributes = FontAttributes.Bold, FontFamily = "PoppinsSemiBold" };
        fullNameLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.Model.FullName", source: this));
        fullNameLabel.SetDynamicResource(Label.TextColorProperty, "BlackColor");
        header.Children.Add(fullNameLabel);
        content.Children.Add(header);

        var insuranceNumberLabel = CreateInfoItem(Properties.Resources.InsuranceNumber, "BindingContext.Model.InsuranceNumber");
        content.Children.Add(insuranceNumberLabel);

        content.Children.Add(CreateSeparator(LayoutOptions.FillAndExpand));
        content.Children.Add(CreateTitle(Properties.Resources.Contacts, LayoutOptions.Fill));

        var mainAdress = CreateAddress(Properties.Resources.MainAddress);
        content.Children.Add(mainAdress);
        var secondaryAdress = CreateAddress(Properties.Resources.SecondaryAddress);
        content.Children.Add(secondaryAdress);

        content.Children.Add(CreateInfoItem(Properties.Resources.PhoneNumber, "BindingContext.Model.PhoneNumber"));
        content.Children.Add(CreateInfoItem(Properties.Resources.Email, "BindingContext.Model.Email"));
        content.Children.Add(CreateInfoItem(Properties.Resources.DataBox, "BindingContext.Model.DataBox"));
        content.Children.Add(CreateInfoItem(Properties.Resources.BankAccountNumber, "BindingContext.Model.BankAccountNumber"));

        content.Children.Add(CreateSeparator(LayoutOptions.Fill));
        content.Children.Add(CreateTitle(Properties.Resources.PayCategory, LayoutOptions.Fill));
        var payCategoryLabel = CreateSubTextLabel();
        payCategoryLabel.VerticalOptions = LayoutOptions.Center;
        payCategoryLabel.HorizontalOptions = LayoutOptions.Fill;
        payCategoryLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.Model.PayCategory", source: this));
        content.Children.Add(payCategoryLabel);

        content.Children.Add(CreateSeparator(LayoutOptions.FillAndExpand));
        content.Children.Add(CreateTitle(Properties.Resources.EHIC, LayoutOptions.Fill));
        var ehicLabel = CreateSubTextLabel();
        ehicLabel.VerticalOptions = LayoutOptions.Center;
        ehicLabel.HorizontalOptions = LayoutOptions.Fill;
        ehicLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.Model.EHICNumber", source: this));
        content.Children.Add(ehicLabel);

        content.Children.Add(CreateSeparator(LayoutOptions.FillAndExpand));
        content.Children.Add(CreateTitle(Properties.Resources.LegalRepresentatives, LayoutOptions.Fill));
        var legalRepresentativesList = new ListView
        {
            SelectionMode = ListViewSelectionMode.None,
            SeparatorVisibility = SeparatorVisibility.None
        };
        legalRepresentativesList.SetBinding(HeightRequestProperty, new Binding("BindingContext.ListHeightRequest", source: this));
        legalRepresentativesList.SetBinding(IsVisibleProperty, new Binding("BindingContext.Model.HasLegalRepresentatives", source: this));
        legalRepresentativesList.SetBinding(ListView.ItemsSourceProperty, new Binding("BindingContext.Model.LegalRepresentatives", source: this));
        legalRepresentativesList.ItemTemplate = new DataTemplate(new LegalRepresentativeTemplate { root = this }.LoadDataTemplate);
        content.Children.Add(legalRepresentativesList);

        var notSpecifiedLabel = CreateSubTextLabel();
        notSpecifiedLabel.SetBinding(IsVisibleProperty, new Binding("BindingContext.Model.HasNotLegalRepresentatives", source: this));
        notSpecifiedLabel.Text = Properties.Resources.NotSpecified;
        content.Children.Add(notSpecifiedLabel);

        content.Children.Add(CreateSeparator(LayoutOptions.Fill));
        content.Children.Add(CreateTitle(Properties.Resources.AdditionalInformation, LayoutOptions.FillAndExpand));
        content.Children.Add(CreateInfoItemBool(Properties.Resources.Membership, "BindingContext.Model.BenefitMember"));
        content.Children.Add(CreateInfoItemBool(Properties.Resources.RegistryIdentified, "BindingContext.Model.RegistryIdentified"));
        content.Children.Add(CreateInfoItemBool(Properties.Resources.Insolvency, "BindingContext.Model.Insolvency"));

        var deptView = CreateInfoItemBool(Properties.Resources.Debt, "BindingContext.Dept.Dept");
        deptView.IsVisible = false;
        content.Children.Add(deptView);

        ZakladniUdaje = this;
        InsuranceNumberLabel = insuranceNumberLabel;
        MainAdress = mainAdress;
        SecondaryAdress = secondaryAdress;
        DeptView = deptView;

        Content = new ScrollView { Content = content };
    }

    private sealed partial class LegalRepresentativeTemplate
    {
        internal ZakladniUdajePage root;

        internal object LoadDataTemplate()
        {
            var label = new Label
            {
                Margin = new Thickness(5.0, 0.0),
                FontFamily = "PoppinsSemiBold",
                FontSize = 15.0,
                VerticalOptions = LayoutOptions.Center,
            };
            // The "." path binds each list item itself, so the label shows that item's string
            // form.
            label.SetBinding(Label.TextProperty, ".");
            label.SetDynamicResource(Label.TextColorProperty, "GrayInfoSubText");

            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                },
            };
            grid.Children.Add(label);

            return new ViewCell
            {
                View = grid,
            };
        }
    }
}
