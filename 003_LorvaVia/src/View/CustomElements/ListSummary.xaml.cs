/*
 * A summary view that holds a date, a record count and a total amount as two-way bindable strings.
 * Reading the count adds the matching noun form. The amount is stored without its currency suffix,
 * and " Kč" is added back on read.
 */
namespace LorvaVia.View.CustomElements;

public partial class ListSummary : ContentView
{
    public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date), typeof(string), typeof(ListSummary), DateTime.Now.ToString(), BindingMode.TwoWay);
    public static readonly BindableProperty NumOfRecordsProperty = BindableProperty.Create(nameof(NumOfRecords), typeof(string), typeof(ListSummary), "0", BindingMode.TwoWay);
    public static readonly BindableProperty TotalAmountProperty = BindableProperty.Create(nameof(TotalAmount), typeof(string), typeof(ListSummary), "0", BindingMode.TwoWay);

    public ListSummary()
	{
		InitializeComponent();
	}
    public string Date
    {
        get => (String)GetValue(DateProperty);
        set => SetValue(DateProperty, value);
    }

    public string NumOfRecords
    {
        get => getNumOfRecordsText((string)GetValue(NumOfRecordsProperty));
        set => SetValue(NumOfRecordsProperty, value);
    }

    public string TotalAmount
    {
        get => $"{(string)GetValue(TotalAmountProperty)} Kč";
        // Only the text before the first space is stored, so setting "150 Kč" stores "150" and a
        // later read gives "150 Kč" rather than a doubled suffix.
        set => SetValue(TotalAmountProperty, value.Split(' ')[0]);
    }

    string getNumOfRecordsText(string num)
    {
        int val;
        if(Int32.TryParse(num, out val))
        {
            // Values 2 to 4 use the Records234 form, so 3 gives "3 " plus Records234. 0 and values
            // of 5 or more use RecordsMoreThan4.
            string text = val > 1 && val < 5 ? Properties.Resources.Records234 : Properties.Resources.RecordsMoreThan4;
            return $"{val} {(val == 1 ? Properties.Resources.Record : text)}";
        }
        // A failed parse leaves val at 0, so unparsable text reads as "0 " plus RecordsMoreThan4.
        return $"{val} {Properties.Resources.RecordsMoreThan4}";
    }
}
