/*
 * Seeds the diary with two sample events, one dental and one eye, on the main connection. The
 * inserts run only when the DenikUdalost table is empty, so repeated calls add nothing once any
 * event exists, including events the user created.
 */
using LorvaVia.Model.DBModel;
using LorvaVia.Database;

namespace LorvaVia.MOCKS;

public static class ZdravotniDenikMock
{
    public static void CreateMock(DbInstance DB)
    {
        if(!DB.ConnMain.Table<DenikUdalost>().Any())
        {
            DB.ConnMain.Insert(new DenikUdalost()
            {
                Nazev = "VZOR události - Zubař",
                Datum = DateTime.Now,
                Poznamka = "Preventivní kontrola u zubaře",
                Stav = (int)Properties.Const.EUdalostStav.Aktualni
            });

            DB.ConnMain.Insert(new DenikUdalost()
            {
                Nazev = "VZOR události - Oční",
                Datum = DateTime.Now,
                Poznamka = "Zarudnutí očí",
                Stav = (int)Properties.Const.EUdalostStav.Aktualni
            });
        }
    }
}
