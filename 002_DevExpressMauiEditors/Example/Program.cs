// Lays out a DXSlider from 0 to 10 in 200x40, then taps and drags it as a finger would,
// printing the value and where the thumb's centre is after each step.
using DevExpress.Maui.Editors;
using DevExpress.Maui.Editors.Internal;

var slider = new DXSlider { MinValue = 0, MaxValue = 10, Value = 0 };
var thumb = slider.Children.OfType<DXSliderThumb>().Single();
slider.ValueChanged += (s, e) => Console.WriteLine($"  ValueChanged: {slider.Value:0.##}");

// What a platform's layout view does with the slider: measure it, then arrange it in 200x40.
ICrossPlatformLayout layout = slider;
layout.CrossPlatformMeasure(200, 40);
layout.CrossPlatformArrange(new Rect(0, 0, 200, 40));
Print("Start");

slider.RaiseTap(new Point(100, 20));
Print("Tap at the middle (x=100)");

slider.RaiseTap(new Point(250, 20));
Print("Tap past the end (x=250)");

slider.RaiseTap(new Point(64, 20));
Print("Tap at x=64");

slider.RaisePan(new Point(64, 20), new Point(100, 20), new Point(154, 20));
Print("Drag the thumb from x=64 to x=154");

slider.RaisePan(new Point(154, 20), new Point(-30, 20));
Print("Drag the thumb past the start");

void Print(string step) {
    Console.WriteLine($"{step}: Value {slider.Value:0.##}, thumb centre at x={thumb.Frame.Center.X:0.##}");
}
