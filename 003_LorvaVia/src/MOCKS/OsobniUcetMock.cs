/*
 * Supplies one fixed sample personal account so that account screens can be shown without a live
 * response. A single static field builds an OsobniUcet with ErrorCode.Test and a title. It then
 * fills eight collections through object initializers: hospital stays, outpatient and transport
 * items, two medicine lists, spa stays, care abroad, refunds and capitation. In every collection
 * that carries a facility name, all rows use the same name, so a facility filter over this data
 * keeps either every row or none. In both medicine lists, all rows also share one product name.
 */
using LorvaVia.Model.DtoModel;
using LorvaVia.Model.Responses;

namespace LorvaVia.MOCKS;

/// <summary>
/// The class is static and never instantiated, and callers read GetMock as a field rather than
/// calling a method. The field is static readonly, so it is created once when the type is
/// initialized, and every read returns that same object. Only the reference is read-only. Its lists
/// are ordinary mutable lists, so a caller that adds, removes or reorders rows in place changes
/// what every later caller sees.
/// </summary>
public static class OsobniUcetMock
{
	/// <summary>
	/// DateTime.Now is evaluated once, at initialization, so every date stays frozen at the first
	/// access to the class. Start fields set to DateTime.MinValue make each stay or capitation
	/// period begin in year 1. The first outpatient quantity is a decimal literal and the rest are
	/// integer literals, but all hold 5. Worked totals: hospital stays 5500+4500+6600+4400 = 21000,
	/// outpatient rows 6 × 63 = 378, each medicine list 46340, spa 25390, abroad 16800, refunds
	/// 14932, capitation 8800. The capitation rows carry a different icz from all other rows.
	/// </summary>
	public static readonly OsobniUcet GetMock = new(ErrorCode.Test, "Osobní účet")
	{
		hospitalizace = new()
		{
			new Hospitalizace { icz = "456123", nazevZarizeni = "Motol", odbornostPracoviste = "987654321", nazevOdbornosti = "Odbornost 1", peceOd = DateTime.MinValue, peceDo = DateTime.Now, castka = 5500 },
			new Hospitalizace { icz = "456123", nazevZarizeni = "Motol", odbornostPracoviste = "987654321", nazevOdbornosti = "Odbornost 2", peceOd = DateTime.MinValue, peceDo = DateTime.Now, castka = 4500 },
			new Hospitalizace { icz = "456123", nazevZarizeni = "Motol", odbornostPracoviste = "987654321", nazevOdbornosti = "Odbornost 3", peceOd = DateTime.MinValue, peceDo = DateTime.Now, castka = 6600 },
			new Hospitalizace { icz = "456123", nazevZarizeni = "Motol", odbornostPracoviste = "987654321", nazevOdbornosti = "Odbornost 4", peceOd = DateTime.MinValue, peceDo = DateTime.Now, castka = 4400 },
		},
		ambulanceDoprava = new()
		{
			new AmbulanceDoprava { icz = "456123", nazevZarizeni = "Motol", kodOdbornostiPracoviste = "987654321", odbornostNazev = "Odbornost 1", peceDatum = DateTime.Now, nazevVykonu = "Rentgen", lokalizace = "B-6", mnozstvi = 5m, castka = 63 },
			new AmbulanceDoprava { icz = "456123", nazevZarizeni = "Motol", kodOdbornostiPracoviste = "987654321", odbornostNazev = "Odbornost 2", peceDatum = DateTime.Now, nazevVykonu = "Rentgen", lokalizace = "B-6", mnozstvi = 5, castka = 63 },
			new AmbulanceDoprava { icz = "456123", nazevZarizeni = "Motol", kodOdbornostiPracoviste = "987654321", odbornostNazev = "Odbornost 3", peceDatum = DateTime.Now, nazevVykonu = "Rentgen", lokalizace = "B-6", mnozstvi = 5, castka = 63 },
			new AmbulanceDoprava { icz = "456123", nazevZarizeni = "Motol", kodOdbornostiPracoviste = "987654321", odbornostNazev = "Odbornost 4", peceDatum = DateTime.Now, nazevVykonu = "Rentgen", lokalizace = "B-6", mnozstvi = 5, castka = 63 },
			new AmbulanceDoprava { icz = "456123", nazevZarizeni = "Motol", kodOdbornostiPracoviste = "987654321", odbornostNazev = "Odbornost 5", peceDatum = DateTime.Now, nazevVykonu = "Rentgen", lokalizace = "B-6", mnozstvi = 5, castka = 63 },
			new AmbulanceDoprava { icz = "456123", nazevZarizeni = "Motol", kodOdbornostiPracoviste = "987654321", odbornostNazev = "Odbornost 6", peceDatum = DateTime.Now, nazevVykonu = "Rentgen", lokalizace = "B-6", mnozstvi = 5, castka = 63 },
		},
		lecivePripravky = new()
		{
			 new LecivePripravky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 1, castka = 4230},
			 new LecivePripravky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 2, castka = 7630},
			 new LecivePripravky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 3, castka = 4430},
			 new LecivePripravky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 4, castka = 8830},
			 new LecivePripravky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 5, castka = 2330},
			 new LecivePripravky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 6, castka = 8730},
			 new LecivePripravky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 7, castka = 9030},
			 new LecivePripravky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 8, castka = 1130}
		},
		leky = new()
		{
			 new Leky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 1, castka = 4230},
			 new Leky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 2, castka = 7630},
			 new Leky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 3, castka = 4430},
			 new Leky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 4, castka = 8830},
			 new Leky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 5, castka = 2330},
			 new Leky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 6, castka = 8730},
			 new Leky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 7, castka = 9030},
			 new Leky { icz = "456123", nazevZarizeni = "Motol", datumVydani = DateTime.Now, nazevLP = "LP něco", lokalizace = "B-56", mnozstvi = 8, castka = 1130}
		},
		lazne = new()
		{
			new Lazne { icz = "456123", nazevZarizeni = "Motol", peceOd = DateTime.MinValue, peceDo = DateTime.Now, castkaCelkem = 5500 },
			new Lazne { icz = "456123", nazevZarizeni = "Motol", peceOd = DateTime.MinValue, peceDo = DateTime.Now, castkaCelkem = 4400 },
			new Lazne { icz = "456123", nazevZarizeni = "Motol", peceOd = DateTime.MinValue, peceDo = DateTime.Now, castkaCelkem = 5440 },
			new Lazne { icz = "456123", nazevZarizeni = "Motol", peceOd = DateTime.MinValue, peceDo = DateTime.Now, castkaCelkem = 5550 },
			new Lazne { icz = "456123", nazevZarizeni = "Motol", peceOd = DateTime.MinValue, peceDo = DateTime.Now, castkaCelkem = 4500 },
		},
		peceZahranici = new()
		{
			new PeceVZahranici{datum = DateTime.Now, zeme = "GER", typ = "typy", castka = 4200  },
			new PeceVZahranici{datum = DateTime.Now, zeme = "GB", typ = "typy", castka = 3200 },
			new PeceVZahranici{datum = DateTime.Now, zeme = "SK", typ = "typy", castka = 2200 },
			new PeceVZahranici{datum = DateTime.Now, zeme = "PL", typ = "typy", castka = 7200 },
		},
		refundace = new()
		{
			new Refundance{datum = DateTime.Now, nazevPodprogramuRF = "Můj program 1", castka = 1233 },
			new Refundance{datum = DateTime.Now, nazevPodprogramuRF = "Můj program 2", castka = 4233 },
			new Refundance{datum = DateTime.Now, nazevPodprogramuRF = "Můj program 3", castka = 4233 },
			new Refundance{datum = DateTime.Now, nazevPodprogramuRF = "Můj program 4", castka = 3200 },
			new Refundance{datum = DateTime.Now, nazevPodprogramuRF = "Můj program 5", castka = 2033 },
		},
		kapitace = new()
		{
			new Kapitace{datumOd = DateTime.MinValue, datumDo = DateTime.Now, icz = "456456", nazevZarizeni = "Motol", castkaCelkem = 1200},
			new Kapitace{datumOd = DateTime.MinValue, datumDo = DateTime.Now, icz = "456456", nazevZarizeni = "Motol", castkaCelkem = 2200},
			new Kapitace{datumOd = DateTime.MinValue, datumDo = DateTime.Now, icz = "456456", nazevZarizeni = "Motol", castkaCelkem = 3200},
			new Kapitace{datumOd = DateTime.MinValue, datumDo = DateTime.Now, icz = "456456", nazevZarizeni = "Motol", castkaCelkem = 2200},
		}
	};
}
