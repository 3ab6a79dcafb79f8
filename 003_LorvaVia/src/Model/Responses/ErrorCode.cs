using System.Net;

namespace LorvaVia.Model.Responses
{
    public enum ErrorCode
    {
        /// <summary>
        /// Default is negative so it cannot collide with Ok or any server code.
        /// </summary>
        Default = -1,

        /// <summary>
        /// Nema se cim prelozit. Operace je brana za uspesnou.
        /// </summary>
        Ok = 0,

        /// <summary>
        /// Obecna chyba operace. Chyba je predavana RESP textemi.
        /// </summary>
        General = 1,


        /// <summary>
        /// Values 50 to 59 are fixed numbers; keep them unchanged when adding codes.
        /// </summary>
        ServerMaintenance = 50,
        ServerUnavailable = 51,
        ServerTimeout = 52,
        NoConnection = 53,
        WrongHost = 54,
        WrongPort = 55,
        Login = 56,
        Authorization = 57,
        InsuranceSend = 58,
        TaskCanceled = 59,


        Test = 123456
    }
}
