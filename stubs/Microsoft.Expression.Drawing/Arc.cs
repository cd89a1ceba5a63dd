// Stand-in for the Blend SDK assembly Microsoft.Expression.Drawing, which no package registry
// serves. It holds only what TraderClock calls: the Arc shape and the unit its thickness is in.
// Written from TraderClock's calls alone.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Microsoft.Expression.Media
{
    /// <summary>
    /// The unit of an arc's thickness.
    /// </summary>
    public enum UnitType
    {
        Pixel
    }
}

namespace Microsoft.Expression.Shapes
{
    /// <summary>
    /// A band along the edge of the render area, from StartAngle to EndAngle: degrees, clockwise
    /// from 12 o'clock. The band is ArcThickness wide, measured inwards from the edge.
    /// </summary>
    public class Arc : Shape
    {
        // AffectsMeasure makes the shape arrange again, which drops the geometry it last drew.
        private const FrameworkPropertyMetadataOptions Redraw = FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender;

        public static readonly DependencyProperty StartAngleProperty = DependencyProperty.Register("StartAngle", typeof(double), typeof(Arc), new FrameworkPropertyMetadata(0.0, Redraw));

        public static readonly DependencyProperty EndAngleProperty = DependencyProperty.Register("EndAngle", typeof(double), typeof(Arc), new FrameworkPropertyMetadata(90.0, Redraw));

        public static readonly DependencyProperty ArcThicknessProperty = DependencyProperty.Register("ArcThickness", typeof(double), typeof(Arc), new FrameworkPropertyMetadata(0.0, Redraw));

        public static readonly DependencyProperty ArcThicknessUnitProperty = DependencyProperty.Register("ArcThicknessUnit", typeof(Microsoft.Expression.Media.UnitType), typeof(Arc), new FrameworkPropertyMetadata(Microsoft.Expression.Media.UnitType.Pixel, Redraw));

        public double StartAngle
        {
            get { return (double)GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        public double EndAngle
        {
            get { return (double)GetValue(EndAngleProperty); }
            set { SetValue(EndAngleProperty, value); }
        }

        public double ArcThickness
        {
            get { return (double)GetValue(ArcThicknessProperty); }
            set { SetValue(ArcThicknessProperty, value); }
        }

        public Microsoft.Expression.Media.UnitType ArcThicknessUnit
        {
            get { return (Microsoft.Expression.Media.UnitType)GetValue(ArcThicknessUnitProperty); }
            set { SetValue(ArcThicknessUnitProperty, value); }
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                // The stroke is centred on the outline, so the outline keeps half of it inside the area.
                Rect bounds = new Rect(RenderSize);
                bounds.Inflate(-StrokeThickness / 2, -StrokeThickness / 2);
                double sweep = ((EndAngle - StartAngle) % 360 + 360) % 360;
                if (bounds.IsEmpty || sweep == 0)
                    return Geometry.Empty;
                Size outer = new Size(bounds.Width / 2, bounds.Height / 2);
                double thickness = Math.Min(ArcThickness, Math.Min(outer.Width, outer.Height));
                Size inner = new Size(outer.Width - thickness, outer.Height - thickness);
                Point centre = new Point(bounds.X + outer.Width, bounds.Y + outer.Height);
                bool large = sweep > 180;

                StreamGeometry geometry = new StreamGeometry();
                using (StreamGeometryContext context = geometry.Open())
                {
                    context.BeginFigure(PointAt(centre, outer, StartAngle), true, true);
                    context.ArcTo(PointAt(centre, outer, EndAngle), outer, 0, large, SweepDirection.Clockwise, true, false);
                    context.LineTo(PointAt(centre, inner, EndAngle), true, false);
                    context.ArcTo(PointAt(centre, inner, StartAngle), inner, 0, large, SweepDirection.Counterclockwise, true, false);
                }
                geometry.Freeze();
                return geometry;
            }
        }

        private static Point PointAt(Point centre, Size radius, double angle)
        {
            double radians = angle * Math.PI / 180;
            return new Point(centre.X + radius.Width * Math.Sin(radians), centre.Y - radius.Height * Math.Cos(radians));
        }
    }
}
