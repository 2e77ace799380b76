/*
 * Draws an axis-aligned rectangle spanned by the drag's first and last points; the preview hands
 * both corners straight to Rect, which accepts them in any order.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using System.Windows.Ink;
namespace LanleVel.Controls.WPF.Models
{
    /// <summary>
    /// Rectangle instance of MShape
    /// </summary>
    public class MRectangle : MRubberBandShape
    {
        /// <summary>
        /// constructor of this class
        /// </summary>
        /// <param name="collection"></param>
        public MRectangle(StylusPointCollection collection) : base(collection)
        {

        }
        protected override void DrawingShape(DrawingContext context, Pen pen, Point start, Point end)
        {
            context.DrawRectangle(null, pen, new Rect(start, end));
        }

        public override Stroke UpdateInkStroke()
        {
            // Min and max put the corner at top-left with a nonnegative size: start (50,80) and
            // end (10,20) give x 10, y 20, width 40 and height 60.
            double x = Math.Min(StartPoint.X, EndPoint.X);

            double y = Math.Min(StartPoint.Y, EndPoint.Y);

            double width = Math.Max(StartPoint.X, EndPoint.X) - x;
            double height = Math.Max(StartPoint.Y, EndPoint.Y) - y;

            StylusPointCollection stylusPoints = new StylusPointCollection();

            stylusPoints.Add(new StylusPoint(x, y));
            stylusPoints.Add(new StylusPoint(x + width, y));
            stylusPoints.Add(new StylusPoint(x + width, y + height));
            stylusPoints.Add(new StylusPoint(x, y + height));
            // Repeating the first corner closes the outline, so the dashed version also walks the
            // fourth side.
            stylusPoints.Add(new StylusPoint(x, y));

            return CreateStroke(stylusPoints);

        }

        public override StrokeCollection UpdateDashedStroke()
        {
            return CreateDashedStrokes(UpdateInkStroke().StylusPoints);
        }
    }
}
