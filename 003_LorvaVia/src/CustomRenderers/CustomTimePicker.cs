/*
 * A TimePicker with bindable border colour and radius, plus a Time and a TimeSelected that hide
 * the base members' nullable times behind plain TimeSpan values. The constructor forwards every
 * base TimeSelected to the new event. It turns a null old or new time into TimeSpan.Zero and makes
 * this picker the sender.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LorvaVia.CustomRenderers
{
    /// <summary>
    /// Time picker with a rounded border (Android renderer) that reports each change of Time
    /// through TimeSelected.
    /// </summary>
    public class CustomTimePicker : TimePicker
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CustomTimePicker), Colors.Gray);
        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public static readonly BindableProperty BorderRadiusProperty = BindableProperty.Create(nameof(BorderRadius), typeof(int), typeof(CustomTimePicker), 10);
        public int BorderRadius
        {
            get { return (int)GetValue(BorderRadiusProperty); }
            set { SetValue(BorderRadiusProperty, value); }
        }

        public new event EventHandler<TimeChangedEventArgs> TimeSelected;

        public CustomTimePicker()
        {
            // The handler is attached once, in the constructor, so forwarding lasts as long as the
            // picker. If both times are null, a subscriber sees 00:00 for each.
            base.TimeSelected += (sender, e) => TimeSelected?.Invoke(this, new TimeChangedEventArgs(e.OldTime ?? TimeSpan.Zero, e.NewTime ?? TimeSpan.Zero));
        }

        public new TimeSpan Time
        {
            // A picker with no time set reads as TimeSpan.Zero (midnight), the same value the
            // forwarded event reports for a null time.
            get { return base.Time ?? TimeSpan.Zero; }
            set { base.Time = value; }
        }
    }

    /// <summary>
    /// Carries non-nullable times, so handlers need no null checks.
    /// </summary>
    public class TimeChangedEventArgs : EventArgs
    {
        public TimeChangedEventArgs(TimeSpan oldTime, TimeSpan newTime)
        {
            OldTime = oldTime;
            NewTime = newTime;
        }

        public TimeSpan OldTime { get; }
        public TimeSpan NewTime { get; }
    }
}
