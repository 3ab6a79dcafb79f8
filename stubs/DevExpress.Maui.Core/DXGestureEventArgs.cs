// Stand-in for DevExpress.Maui.Core.DXTapEventArgs and DXPanEventArgs (NuGet DevExpress.Maui.Core):
// the touch point of a tap, and the state and absolute touch point of a pan, both in the
// coordinates of the view that raised them.
namespace DevExpress.Maui.Core {
    public class DXTapEventArgs : EventArgs {
        public DXTapEventArgs(Point position) { Position = position; }
        public Point Position { get; }
    }

    public class DXPanEventArgs : EventArgs {
        public DXPanEventArgs(GestureStatus statusType, Point position) { StatusType = statusType; Position = position; }
        public GestureStatus StatusType { get; }
        public Point Position { get; }
    }
}
