/*
 * Touch handler delegate and six touch action kinds, valued 0 to 5.
 */
namespace LorvaVia.View.Effects
{
    public delegate void TouchActionEventHandler(object sender, TouchActionEventArgs args);

    public enum TouchActionType
    {
        Entered,
        Pressed,
        Moved,
        Released,
        Exited,
        Cancelled
    }
}
