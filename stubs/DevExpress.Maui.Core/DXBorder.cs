// Stand-in for DevExpress.Maui.Core.Internal.DXBorder (NuGet DevExpress.Maui.Core): a border the
// library draws its own parts with. Its desired size is its requested size (0 where none is
// requested, plus its content), clipped to the space offered, so it measures without a platform view.
using Microsoft.Maui.Controls.Shapes;

namespace DevExpress.Maui.Core.Internal {
    public class DXBorder : Border {
        protected override Size MeasureOverride(double widthConstraint, double heightConstraint) {
            Size content = Content is IView view ? view.Measure(widthConstraint, heightConstraint) : Size.Zero;
            double width = WidthRequest >= 0 ? WidthRequest : content.Width;
            double height = HeightRequest >= 0 ? HeightRequest : content.Height;
            DesiredSize = new Size(Math.Min(width, widthConstraint), Math.Min(height, heightConstraint));
            return DesiredSize;
        }
    }
}
