using System;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;

namespace LanleVel.Controls.WPF.Models
{
    /// <summary>
    ///  Ellipse instance of  MShape
    /// </summary>
    public class MEllipse : MRubberBandShape
    {
        /// <summary>
        /// Constructor of MEllipse
        /// </summary>
        /// <param name="collection"></param>
        public MEllipse(StylusPointCollection collection) : base(collection)
        {
            // FitToCurve smooths the sampled outline points into a curve.
            DrawingAttributes.FitToCurve = true;
        }

        /// <summary>
        /// the implement of this class's drawing core method to build a dyamic 
        /// demonstration for the stroke.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="pen"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        protected override void DrawingShape(DrawingContext context, Pen pen, Point start, Point end)
        {
            // using the center method to generate the ellipse
            var radiusX = (end.X - start.X) / 2;
            // Signed radii are allowed here; the centre is still the midpoint for any drag
            // direction.
            var radiusY = (end.Y - start.Y) / 2;

            // center
            var pX = start.X + radiusX;
            var pY = start.Y + radiusY;
            // accordding to both radiusX and radiusY the center to draw anellipse
            context.DrawEllipse(null, pen, new Point(pX, pY), radiusX, radiusY);
        }

        /// <summary>
        /// implement of updateinkStroke,
        /// it would get the final result of the ink result,thus to
        /// draw an ellipse;
        /// </summary>
        /// <returns>Ink Stroke</returns>
        public override Stroke UpdateInkStroke()
        {
            // Points are sampled one per unit of X across the bounding box, so wider ellipses
            // produce more points.
            var startX = Math.Min(StartPoint.X, EndPoint.X);
            var endX = Math.Max(StartPoint.X, EndPoint.X);
            var pX = (StartPoint.X + EndPoint.X) / 2;
            var pY = (StartPoint.Y + EndPoint.Y) / 2;
            var xRadius = Math.Abs((EndPoint.X - StartPoint.X) / 2);
            var yRadius = Math.Abs((EndPoint.Y - StartPoint.Y) / 2);
            var stylusPoint = new StylusPointCollection();
            // A flat or zero-size ellipse would divide by zero in EllipseStylusPoint, so it
            // becomes a single point at the centre.
            if (xRadius == 0 || yRadius == 0 || double.IsNaN(xRadius) || double.IsNaN(yRadius))
            {
                stylusPoint.Add(new StylusPoint(pX, pY));
                return CreateStroke(stylusPoint);
            }
            // The first pass traces one half left to right and the second traces the other half
            // right to left, so the points form one closed loop.
            for (double x = startX; x <= endX; x++)
            {
                stylusPoint.Add(EllipseStylusPoint(new Point(pX, pY), xRadius, yRadius, x, true));
            }
            for (double x = endX; x >= startX; x--)
            {
                stylusPoint.Add(EllipseStylusPoint(new Point(pX, pY), xRadius, yRadius, x, false));

            }
            return CreateStroke(stylusPoint);

        }

        /// <summary>
        /// according the radius and center method to generate a series of 
        /// stylus points to draw a ellipse
        /// </summary>
        /// <param name="center"></param>
        /// <param name="radiusX"></param>
        /// <param name="radiusY"></param>
        /// <param name="x"></param>
        /// <param name="sign"></param>
        /// <returns></returns>
        private StylusPoint EllipseStylusPoint(Point center, double radiusX, double radiusY, double x, bool sign)
        {
            double y = 0;
            // This holds (dx/rx)^2, the ellipse term; values just above 1 from rounding are pinned
            // to the centre line so Sqrt does not receive a negative value.
            var xTerm = Math.Pow((x - center.X), 2) / Math.Pow(radiusX, 2);

            if (sign)
            {
                if (1 < xTerm)
                {
                    y = center.Y;
                }
                else
                {
                    // Example: centre (50,50), rx 40, ry 20, x 70 gives a term of 0.25 and y = 50
                    // + 20*sqrt(0.75), about 67.3.
                    y = center.Y + radiusY * Math.Sqrt(1 - xTerm);
                }
            }
            else
            {
                if (1 < xTerm)
                {
                    y = center.Y;
                }
                else
                {
                    y = center.Y - radiusY * Math.Sqrt(1 - xTerm);
                }
            }

            return new StylusPoint(x, y);
        }

        public override StrokeCollection UpdateDashedStroke()
        {
            return CreateDashedStrokes(UpdateInkStroke().StylusPoints);
        }
    }
}
