/*
 * Describes one nearby practice for list display. The computed text properties combine the
 * distance and the street, town and postal code fields into display strings.
 */
using LorvaVia.Model.Interfaces;

namespace LorvaVia.Model;

public class LekarVOkoliDto : IReadOnlyModel
{
    public LekarVOkoliDto()
    {
    }

    public string? nazev1 { get; set; }
    public string? ico { get; set; }
    public int icz { get; set; }
    public string? ulice { get; set; }
    public string? psc { get; set; }
    public string? obec { get; set; }
    public string? ordinacniHodiny { get; set; }
    public double latit { get; set; }
    public double longit { get; set; }
    public double distance { get; set; }
    /// <summary>
    /// Distance is formatted with the current culture, so 1.5 appears as "1.5 km" or "1,5 km". Null
    /// address parts leave empty segments between the commas.
    /// </summary>
    public string GetDescription
        => $"{distance} km, {ulice}, {obec}, {psc}";

    public string GetTitle
        => nazev1;

    public string GetDistance
        => $"{distance} km";

    public string GetAddress
        => $"{ulice}, {obec}, {psc}";

    public bool IsEnabled { get; set; }
}
