/*
 * Three enums whose members take implicit values counting from 0, so Ockovani is 1 and Screening
 * is 2. Reordering members renumbers them wherever those numbers are stored.
 */
using CommunityToolkit.Maui.Core.Extensions;
using SQLite;
using LorvaVia.Model.Interfaces;
using LorvaVia.Model.Responses;
using LorvaVia.Properties;
using LorvaVia.Utils;

namespace LorvaVia.Model.DBModel
{
    public enum EUdalostProceduraTyp
    {
        Preventivni_Prohlidka,
        Ockovani, Screening,
        Vlastní
    }

    public enum EUdalostVysledek
    {
        Negativni,
        Pozitivni,
        Neurceno,
        NeniPotreba
    }

    public enum EUdalostZavaznostTyp
    {
        Povinne,
        Nepovinne,
        PovinneURizikovychSkupin,
        UZdravychNepovinne
    }
}
