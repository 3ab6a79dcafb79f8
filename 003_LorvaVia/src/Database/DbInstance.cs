using SQLite;
using LorvaVia.Model.DBModel;
using LorvaVia.Properties;

namespace LorvaVia.Database
{
    /// <summary>
    /// The app's local database: the diary, the news cache, the facilities and the user's treating
    /// doctors.
    /// </summary>
    public class DbInstance
    {
        public SQLiteConnection ConnMain { get; }

        public DbInstance()
        {
            ConnMain = new SQLiteConnection(Path.Combine(FileSystem.AppDataDirectory, Const.SQLiteDBName), Const.Flags);
        }

        public void CreateTables()
        {
            ConnMain.CreateTable<DenikUdalost>();
            ConnMain.CreateTable<PlanovanaUdalost>();
            ConnMain.CreateTable<Novinka>();
            ConnMain.CreateTable<LekarVOkoli>();
            ConnMain.CreateTable<Ordinace>();
            ConnMain.CreateTable<Adresa>();
            ConnMain.CreateTable<Dny>();
            ConnMain.CreateTable<OsetrujiciLekariUzivatele>();
        }

        /// <summary>
        /// Adds the doctor with the given ICZ to the current user's treating doctors.
        /// </summary>
        public static void addToAttendingDoctors(int icz, bool automatic)
        {
            LekarVOkoli lekar = App.DB.ConnMain.Table<LekarVOkoli>().Where(t => t.icz == icz).FirstOrDefault();
            if (lekar != null)
            {
                addToAttendingDoctors(lekar, automatic);
            }
        }

        /// <summary>
        /// An automatic add (from the account records) skips a doctor the user removed before; a
        /// user's own add always takes.
        /// </summary>
        public static void addToAttendingDoctors(LekarVOkoli lekar, bool automatic)
        {
            int userId = App.Users.Current.userId;
            if (automatic && lekar.osetrujiciLekariIdSmazani == userId)
            {
                return;
            }

            if (App.DB.ConnMain.Find<OsetrujiciLekariUzivatele>(userId) == null)
            {
                App.DB.ConnMain.Insert(new OsetrujiciLekariUzivatele { userId = userId });
            }

            lekar.osetrujiciLekariIdPridani = userId;
            lekar.osetrujiciLekariIdSmazani = 0;
            App.DB.ConnMain.Update(lekar);
        }

        public static void deleteAttendingDoctors(LekarVOkoli lekar)
        {
            lekar.osetrujiciLekariIdPridani = 0;
            lekar.osetrujiciLekariIdSmazani = App.Users.Current.userId;
            App.DB.ConnMain.Update(lekar);
        }
    }
}
