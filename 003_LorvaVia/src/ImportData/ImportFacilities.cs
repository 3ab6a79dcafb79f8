/*
 * Fills the local SQLite tables of doctors, their offices, office addresses and opening days from
 * a semicolon-separated CSV packed in a zip embedded in the assembly. ImportData runs the import
 * only when the stored setting lastFacilityImportFile differs from the bundled archive name, and
 * then records that name so later starts skip it. LoadZipFileBCLCompress reads the header row into
 * facilityHeaders, turns each later row into a LekarVOkoli through ParseDataForDB, and replaces
 * all four tables in one transaction. ParseDataForDB finds columns by header name and reads them
 * through the GetCsv helpers, which return fallback values instead of throwing on short or
 * unparsable fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using LorvaVia.Model.DBModel;

namespace LorvaVia.ImportData
{
    /// <summary>
    /// Třída načítající scv soubor se seznamem Všeobecných lékařů
    /// jen pouze při prvním spuštění aplikace
    /// </summary>
    public class ImportFacilities
    {
        /// <summary>
        /// Maps each header name from the first CSV line to its column index. ParseDataForDB looks
        /// up every column here, so this map must be filled before any data row is parsed, and a
        /// missing header name makes the lookup throw KeyNotFoundException.
        /// </summary>
        private Dictionary<string, int> facilityHeaders;
       private int lineProcessed; //počet zpracovaných řádků
        private int lekarVOkoliId = 0;
        /// <summary>
        /// Running counters that hand out primary keys for Ordinace, Dny and Adresa, which have no
        /// AutoIncrement. They live on the instance and are not reset per import, so a second
        /// import on the same object continues the numbering.
        /// </summary>
        private int ordinaceId = 0;
        private int dnyId = 0;
        private int adresaId = 0;
        /// <summary>
        /// Returns a completed task holding the number of data rows imported. It holds -1 when the
        /// import was skipped because the setting already names the bundled archive, or when the
        /// import threw; in that case the exception message is shown as an alert on the main page
        /// through the dispatcher.
        /// </summary>
        public Task ImportData(string lastFacilityImportFile)
        {
            Tuple<int, int> result = null;

            try
            {
                // The stored setting is compared with the archive name, so changing the embedded
                // file name forces one new import on the next start.
                if (lastFacilityImportFile != "2020-10-15-facilities.csv.zip")
                {
                    result = LoadZipFileBCLCompress();

                    // The setting is written only after LoadZipFileBCLCompress returned without
                    // throwing, so a failed import is attempted again next time.
                    Application.Current.Dispatcher.Dispatch(() =>
                    {
                        Utils.AppSettings.SetForKey("lastFacilityImportFile", "2020-10-15-facilities.csv.zip");
                    });

                    //ověření že data někde máme
                    App.DB.ConnMain.Table<LekarVOkoli>().Count();
                   
                }
            }
            catch (Exception exc)
            {
                Application.Current.Dispatcher.Dispatch(async () =>
                {
                    await (Application.Current.MainPage as View.MainPage).DisplayAlert(Properties.Resources.ErrorImportFacilities,
                         $"{exc.Message}");
                });
            }
            if (result != null)
            {
                return Task.FromResult(result.Item1);
            }
            return Task.FromResult(-1);
        }

        /// <summary>
        /// Metoda pro zpracování zip souboru
        /// </summary>
        /// <returns></returns>
        private Tuple<int, int> LoadZipFileBCLCompress()
        {
            // Starts at -1 so that the header line brings it to 0 and the final value counts data
            // lines only. A missing resource or an empty archive leaves it at -1 without touching
            // the database.
            lineProcessed = -1;
            int linesSkiped = 0;


            try
            {
                var assembly = typeof(App).GetTypeInfo().Assembly;

                // The resource name is the name of the assembly that contains App, followed by the
                // Files folder and the archive name; a name that does not match gives a null
                // stream.
                var resourceName = $"{assembly.GetName().Name}.Files.2020-10-15-facilities.csv.zip";
                var zipStream = assembly.GetManifestResourceStream(resourceName);
                if (zipStream != null)
                {
                    // leaveOpen is false, so disposing the archive also closes the resource
                    // stream. Only the first entry of the archive is read.
                    using (ZipArchive archive = new ZipArchive(zipStream, ZipArchiveMode.Read, false, Encoding.UTF8))
                    {
                        var entries = archive.Entries;
                        if (entries.Count > 0)
                        {
                            using (var stream = entries[0].Open())
                            {
                                using (StreamReader streamReader = new StreamReader(stream))
                                {
                                    string csvOneLine = "";
                                    char[] delimiters = { ';' };
                                    List<LekarVOkoli> lekarVOkolis = new List<LekarVOkoli>();
                                    List<Ordinace> ordinace = new List<Ordinace>();
                                    List<Adresa> adresy = new List<Adresa>();
                                    List<Dny> dny=new List<Dny>();
                                    while ((csvOneLine = streamReader.ReadLine()) != null)
                                    {
                                        // Each line is split at every semicolon with no quote
                                        // handling, so a field is identified only by its position.
                                        string[] csvLineFields = csvOneLine.Split(delimiters);
                                        //v prvním řádku je hlavička
                                        if (lineProcessed >= 0)
                                        {
                                            // Every data line yields one doctor. Its offices, and
                                            // their addresses and days, are also gathered into
                                            // flat lists so that each table can be filled by its
                                            // own InsertAll.
                                            var item = ParseDataForDB(csvLineFields);
                                            lekarVOkolis.Add(item);
                                            if (item.ordinace != null)
                                            {
                                                ordinace.AddRange(item.ordinace);
                                                foreach(var ord in item.ordinace)
                                                {
                                                    adresy.Add(ord.adresa);
                                                    dny.AddRange(ord.dny);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Dictionary.Add throws on a repeated header name,
                                            // which aborts the whole import.
                                            facilityHeaders = new Dictionary<string, int>();
                                            for (int i = 0; i < csvLineFields.Length; i++)
                                            {
                                                string fieldName = GetCsvString(csvLineFields, i);
                                                facilityHeaders.Add(fieldName, i);
                                            }
                                        }
                                        lineProcessed++;
                                    }

                                    // All four tables are cleared and inserted in one
                                    // transaction, so a failure leaves the earlier rows and none
                                    // of the new ones.
                                    App.DB.ConnMain.RunInTransaction(() =>
                                    {
                                        //před importem smažeme stav v databázi
                                        App.DB.ConnMain.DeleteAll<LekarVOkoli>();
                                        // Existing rows of all four tables are cleared, so the
                                        // import replaces rather than merges.
                                        App.DB.ConnMain.DeleteAll<Ordinace>();
                                        App.DB.ConnMain.DeleteAll<Adresa>();
                                        App.DB.ConnMain.DeleteAll<Dny>();

                                        App.DB.ConnMain.InsertAll(lekarVOkolis, true);
                                        // The doctor's id is set by its insert, so its offices
                                        // take it only now.
                                        foreach (var lekar in lekarVOkolis)
                                            lekar.ordinace?.ForEach(o => o.lekarVOkoliId = lekar.id);
                                        // Offices, addresses and days keep the ids taken from the
                                        // counters during parsing, so the ordinaceId and adresaId
                                        // links set in ParseDataForDB still match after the
                                        // insert.
                                        App.DB.ConnMain.InsertAll(ordinace, true);
                                        App.DB.ConnMain.InsertAll(adresy, true);
                                        App.DB.ConnMain.InsertAll(dny, true);
                                    });
                                    App.DB.ConnMain.Commit();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            // ImportData uses only Item1, the count of data lines.
            return new Tuple<int, int>(lineProcessed, linesSkiped);
        }

        /// <summary>
        /// Builds one doctor from a split row. A row too short to reach the GPS_delka_DEC column
        /// returns a doctor with default values and no offices, and that doctor is still inserted.
        /// Missing or unparsable integer and double fields hold -1, and a text field past the end
        /// of the row holds an empty string.
        /// </summary>
        private LekarVOkoli ParseDataForDB(string[] csvOneLine)
        {
            LekarVOkoli dataDocasti = new LekarVOkoli();

            if (dataDocasti == null || csvOneLine.Length <= facilityHeaders["GPS_delka_DEC"]) return dataDocasti;

            dataDocasti.kategorie = GetCsvInt(csvOneLine, facilityHeaders["Kategorie"]);
            dataDocasti.ico = GetCsvInt(csvOneLine, facilityHeaders["ICO"]);
            dataDocasti.nazev1 = GetCsvString(csvOneLine, facilityHeaders["Nazev1"]);
            dataDocasti.nazev2 = GetCsvString(csvOneLine, facilityHeaders["Nazev2"]);
            dataDocasti.icz = GetCsvInt(csvOneLine, facilityHeaders["ICZ"]);
            dataDocasti.idZZ = GetCsvInt(csvOneLine, facilityHeaders["ID_ZZ"]);
            dataDocasti.idAdresa = GetCsvInt(csvOneLine, facilityHeaders["ID_adresy"]);
            dataDocasti.ulice = GetCsvString(csvOneLine, facilityHeaders["Ulice"]);
            dataDocasti.cisloPopisne = GetCsvInt(csvOneLine, facilityHeaders["Cislo_popisne"]);
            dataDocasti.cisloOrientacni = GetCsvInt(csvOneLine, facilityHeaders["Cislo_orientacni"]);
            dataDocasti.psc = GetCsvInt(csvOneLine, facilityHeaders["PSC"]);
            dataDocasti.obec = GetCsvString(csvOneLine, facilityHeaders["Obec"]);
            dataDocasti.telefon = GetCsvString(csvOneLine, facilityHeaders["Telefon"]);
            dataDocasti.longit = GetCsvDouble(csvOneLine, facilityHeaders["GPS_delka_DEC"]);
            dataDocasti.latit = GetCsvDouble(csvOneLine, facilityHeaders["GPS_sirka_DEC"]);

            #region ordinace + dny
            // Offices follow as repeated blocks of equal width, starting at the OrdOdbornost
            // column. The width is the span from OrdOdbornost to Ne_do2 inclusive, so OrdOdbornost
            // at 20 and Ne_do2 at 52 give a width of 33 and blocks starting at 20, 53, 86 and so
            // on. A block is read while its start index is below the row's last index, so a
            // trailing partial block still creates an office, with fallback values for its missing
            // fields.
            if (csvOneLine.Length > facilityHeaders["Ne_do2"])
            {
                var ordOdbornostIndex = facilityHeaders["OrdOdbornost"];
                var ordStep = (facilityHeaders["Ne_do2"] - facilityHeaders["OrdOdbornost"]) + 1;
                var ordCounter = 0;
                while ((ordOdbornostIndex + ordCounter * ordStep) < (csvOneLine.Length-1))
                {
                    var step = ordOdbornostIndex + ordCounter * ordStep;
                    // Within a block, offset 0 is stored as nazev and offsets 1 to 4 as ulice,
                    // cisloPopisne, psc and obec; day columns begin at offset 5. The object
                    // initializer reads adresaId before the nested Adresa increments it, so
                    // ord.adresaId equals adresa.Id.
                    Ordinace ord = new Ordinace
                    {
                        Id=ordinaceId++,
                        nazev = GetCsvString(csvOneLine, step),
                        adresaId= adresaId,
                        adresa = new Adresa
                        {
                            Id=adresaId++,
                            ulice = GetCsvString(csvOneLine, step + 1),
                            cisloPopisne = GetCsvInt(csvOneLine, step + 2),
                            psc = GetCsvInt(csvOneLine, step + 3),
                            obec = GetCsvString(csvOneLine, step + 4)
                        }
                    };
                    var dnyStart = step + 5;

                    // There are seven days, Monday first. Day d reads its first interval from
                    // column dnyStart + 2d and the column after it, and its second interval from
                    // 14 columns further on, past all seven first intervals. For d = 2 with
                    // dnyStart 25, the first interval is columns 29 and 30 and the second is
                    // columns 43 and 44.
                    for (var d = 0; d < 7; d++)
                    {
                        var dnyOtevreno = dnyStart + (d * 2);
                        var den = new Dny {Id=dnyId++ };

                        switch (d)
                        {
                            case 0:
                                den.nazevDne = "Pondělí";
                                break;
                            case 1:
                                den.nazevDne = "Úterý";
                                break;
                            case 2:
                                den.nazevDne = "Středa";
                                break;
                            case 3:
                                den.nazevDne = "Čtvrtek";
                                break;
                            case 4:
                                den.nazevDne = "Pátek";
                                break;
                            case 5:
                                den.nazevDne = "Sobota";
                                break;
                            case 6:
                                den.nazevDne = "Neděle";
                                break;
                            default:
                                den.nazevDne = "Neuvedeno";
                                break;
                        }
                        // An interval is set only when both of its columns exist; otherwise the
                        // Dny fields stay null rather than empty.
                        if ((dnyOtevreno + 1) < csvOneLine.Length)
                        {
                            den.otevrenoOd1 = GetCsvString(csvOneLine, dnyOtevreno);
                            den.otevrenoDo1 = GetCsvString(csvOneLine, dnyOtevreno + 1);
                        }

                        var dnyOtevreno2 = dnyOtevreno + 14;
                        if ((dnyOtevreno2 + 1) < csvOneLine.Length)
                        {
                            den.otevrenoOd2 = GetCsvString(csvOneLine, dnyOtevreno2);
                            den.otevrenoDo2 = GetCsvString(csvOneLine, dnyOtevreno2 + 1);
                        }

                        if (ord.dny == null)
                        {
                            ord.dny = new List<Dny>();
                        }
                        // A day points at its office through the counter-assigned Id, which is
                        // already fixed here, unlike the doctor's id.
                        den.ordinaceId = ord.Id;
                        ord.dny.Add(den);
                    }
                    // ordinace stays null for a doctor without office blocks, and the caller
                    // checks for that before gathering children.
                    if (dataDocasti.ordinace == null)
                    {
                        dataDocasti.ordinace = new List<Ordinace>();
                    }
                    dataDocasti.ordinace.Add(ord);
                    ordCounter++;

                }
            }
            #endregion

            return dataDocasti;
        }

        #region Metody pro čtení Csv souboru
        /// <summary>
        /// Metoda pro načtení String hodnot z řádku csv
        /// </summary>
        /// <param name="csvOneLine"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private string GetCsvString(string[] csvOneLine, int index)
        {
            // Returns an empty string for an index past the end of the row; values that are
            // present are trimmed.
            var text = "";
            if(index < csvOneLine.Length)
            {
                text = csvOneLine[index];
                if(text!=null)
                {
                    text = text.Trim();
                }
            }
            return text;
        }

        /// <summary>
        ///  Metoda pro načtení Int hodnot z řádku csv
        /// </summary>
        /// <param name="csvOneLine"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private int GetCsvInt(string[] csvOneLine, int index)
        {
            // Returns -1 for a missing column and for any text int.TryParse rejects under the
            // current culture, such as an empty field. TryParse sets value to 0 on failure, so the
            // reset to -1 is needed.
            var value = -1;
            if (index < csvOneLine.Length)
            {
                if(!int.TryParse(csvOneLine[index], out value))
                {
                    value = -1;
                }
            }
            return value;
        }

        /// <summary>
        /// Metoda pro načtení Double hodnot z řádku csv
        /// </summary>
        /// <param name="csvOneLine"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private double GetCsvDouble(string[] csvOneLine, int index)
        {
            // Parses with the invariant culture, so a dot is the decimal separator whatever the
            // device language. A missing or rejected field gives -1, which has to be restored
            // after TryParse sets the value to zero.
            var value = -1d;
            if (index < csvOneLine.Length)
            {
                if (!double.TryParse(csvOneLine[index], NumberStyles.Number, CultureInfo.InvariantCulture, out value))
                {
                    value = -1d;
                }
            }
            return value;
        }
        #endregion
    }
}
