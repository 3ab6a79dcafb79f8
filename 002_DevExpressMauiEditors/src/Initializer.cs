// Initializer of the DevExpress.Maui.Editors part: the app calls Init() once at start-up. These
// editors are plain MAUI controls with no platform handlers of their own, so there is nothing to
// register.
namespace DevExpress.Maui.Editors {
    public static class Initializer {
        public static void Init() { }
    }
}
