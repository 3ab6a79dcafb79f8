/*
 * String constants used as setting keys. The quoted string, not the constant's name, is the key,
 * so renaming a constant is harmless while editing its value loses access to anything saved under
 * the old string. All 24 values are distinct, and any new key must not repeat one.
 */
using LorvaVia.Utils;

namespace LorvaVia.Properties
{
    public static class SettingsKeys
    {
        /// <summary>
        /// The value is spelled differently from the constant name, and the value is the one that
        /// counts.
        /// </summary>
        public const string AlreadyReqistredUser = "alreadyRegUser";
        public const string ExportToCalendar = "calExpEvent";
        public const string SosPersonPhoneNumber = "sosPerNum";
        public const string SosPersonPhoneName = "sosPerName";
        public const string SosPersonReminder = "sosPerRemind";
        public const string LastFacilityImportFile = "lastFacilityImportFile";
        public const string LastPlannedEventImportFile = "lastPlannedEventImportFile";
        public const string CurrentVersionNumber = "currentVerNum";
        public const string LastVersionNumber = "lasVerNum";
        public const string LoginName = "logName";
        public const string LoginPass = "logPass";
        public const string LoginRemember = "loginRemenber";
        public const string AuthLoginName = "authLogName";
        public const string AuthLoginPass = "authLogPass";
        public const string AuthLoginSaved = "authLoginSaved";
        public const string SetPin = "setPin";
        public const string SetFace = "setFace";
        public const string SetGesture = "setGesture";
        public const string SetFingerprint = "setFingerprint";
        public const string Pin = "pin";
        public const string Gesture = "gesture";
        public const string AuthMethod = "authMethod";
        public const string StartsNumber = "startsNumber"; //Pocet spustni app
        public const string DevicePairToken = "devicePairToken";
    }
}
