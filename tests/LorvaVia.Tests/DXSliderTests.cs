using DevExpress.Maui.Editors;
using Xunit;

namespace LorvaVia.Tests;

public class DXSliderTests
{
    // 0..10 in 200x40 with the default 20-wide thumb: the thumb centre runs from x=10 to x=190,
    // so each unit of value is 18 wide.
    static DXSlider CreateSlider(double value)
    {
        var slider = new DXSlider { MinValue = 0, MaxValue = 10, Value = value };
        ICrossPlatformLayout layout = slider;
        layout.CrossPlatformMeasure(200, 40);
        layout.CrossPlatformArrange(new Rect(0, 0, 200, 40));
        return slider;
    }

    [Fact]
    public void TapMovesToThePointAndDragFollowsTheFinger()
    {
        var slider = CreateSlider(0);
        int changes = 0;
        slider.ValueChanged += (s, e) => changes++;

        slider.RaiseTap(new Point(100, 20));
        Assert.Equal(5, slider.Value, 6);
        Assert.Equal(1, changes);

        slider.RaiseTap(new Point(260, 20));
        Assert.Equal(10, slider.Value, 6);

        // Grabbed 4 left of its centre (x=190), the thumb keeps that offset while dragged.
        slider.RaisePan(new Point(186, 20), new Point(150, 20), new Point(78, 20));
        Assert.Equal(4, slider.Value, 6);

        slider.RaisePan(new Point(82, 20), new Point(-50, 20));
        Assert.Equal(0, slider.Value, 6);
    }
}
