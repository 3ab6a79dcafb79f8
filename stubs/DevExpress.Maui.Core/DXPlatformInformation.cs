// Stand-in for DevExpress.Maui.Core.DXPlatformInformation and PlatformType (NuGet
// DevExpress.Maui.Core): the operating system the app runs on.
namespace DevExpress.Maui.Core {
    public enum PlatformType { Unknown, Android, iOS }

    public static class DXPlatformInformation {
        public static PlatformType Platform {
            get {
                if (OperatingSystem.IsAndroid()) return PlatformType.Android;
                if (OperatingSystem.IsIOS()) return PlatformType.iOS;
                return PlatformType.Unknown;
            }
        }
    }
}
