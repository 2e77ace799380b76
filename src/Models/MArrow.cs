/*
 * Draws an arrow from a drag's first stylus point to its last. DrawingShape, called through the
 * base DrawCore, draws the shaft and two head lines and stores the four points it used in fields.
 * UpdateInkStroke and UpdateDashedStroke read only those fields, so they follow the latest draw
 * and hold default (0,0) points if no draw has happened.
 */
using System;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
namespace LanleVel.Controls.WPF.Models
{
    public class MArrow : MRubberBandShape
    {
        /// <summary>
        /// Half the spread of the head in radians: each barb sits 0.5 rad off the shaft angle.
        /// </summary>
        private const double ARROW_ANGLE = 0.5;
        private const double ARROW_RATE = 0.2;
        private const double MAX_LENGTH = 30;
        /// <summary>
        /// Lower bound on head length; the head is three pen thicknesses, so thickness 2 gives 6,
        /// which is raised to 12, while thickness 5 gives 15.
        /// </summary>
        private const double MIN_ARROW_LENGTH = 12;
        /// <summary>
        /// Constructor of this class
        /// </summary>
        /// <param name="collection"></param>
        public MArrow(StylusPointCollection collection) : base(collection) { }
        /// <summary>
        /// The rewrite of base class method
        /// to generate a shape is an arrow
        /// </summary>
        /// <param name="context"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        protected override void DrawingShape(DrawingContext context,Pen pen, Point start, Point end)
        {
            // A zero-length drag draws a single dot, and every point of the finished stroke is
            // that dot too.
            if (start.Equals(end))
            {
                alpha = beta = gamma = delta = start;
                context.DrawLine(pen, start, end);
                return;
            }
            beta = end;
            alpha = start;

            double slope = 0;
            // A vertical shaft would divide by zero in the slope, so the head uses fixed offsets
            // instead, 6 to each side and 8.4 back toward start, whatever the pen thickness.
            if (end.X - start.X == 0)
            {

                if (end.Y > start.Y)
                {

                    gamma = new Point(end.X - 6, end.Y - 8.4);
                    delta = new Point(end.X + 6, end.Y - 8.4);
                }
                else
                {

                    gamma = new Point(end.X - 6, end.Y + 8.4);
                    delta = new Point(end.X + 6, end.Y + 8.4);

                }
            }
            else
            {
                slope = (end.Y - start.Y) / (end.X - start.X);
                var baseArrow = (pen.Thickness * 3 );

                var arrowLength = baseArrow <= MIN_ARROW_LENGTH ? MIN_ARROW_LENGTH : baseArrow;

                var angle = Math.Atan(slope);
                var arrowGamma = angle - ARROW_ANGLE;
                var arrowDelta = angle + ARROW_ANGLE;
                // Atan only returns angles between -pi/2 and pi/2 and so loses direction; sign
                // turns the barbs back toward start. For start (0,0), end (100,0) and thickness 1,
                // the angle is 0, the length 12 and sign -1, giving gamma about (89.47, 5.75) and
                // delta about (89.47, -5.75).
                int sign = end.X > start.X ? -1 : 1;
                var gammaX = end.X + (sign * arrowLength * Math.Cos(arrowGamma));
                var gammaY = end.Y + (sign * arrowLength * Math.Sin(arrowGamma));

                var deltaX = end.X + (sign * arrowLength * Math.Cos(arrowDelta));
                var deltaY = end.Y + (sign * arrowLength * Math.Sin(arrowDelta));

                gamma = new Point(gammaX, gammaY);
                delta = new Point(deltaX, deltaY);
            }

            context.DrawLine(pen, start, end);
            context.DrawLine(pen, end, gamma);
            context.DrawLine(pen, gamma, end);
            context.DrawLine(pen, end, delta);
        }


        /// <summary>
        /// update inkStroke 
        /// </summary>
        /// <returns></returns>
        public override Stroke UpdateInkStroke()
        {
            // Ordering tail, tip, gamma, tip, delta lets one continuous polyline trace the shaft
            // and both barbs, returning to the tip between them.
            StylusPointCollection s = new StylusPointCollection();
            s.Add(new StylusPoint(alpha.X, alpha.Y));
            s.Add(new StylusPoint(beta.X, beta.Y));
            s.Add(new StylusPoint(gamma.X, gamma.Y));
            s.Add(new StylusPoint(beta.X, beta.Y));
            s.Add(new StylusPoint(delta.X, delta.Y));

            return CreateStroke(s);
        }

        public override StrokeCollection UpdateDashedStroke()
        {
            return CreateDashedStrokes(UpdateInkStroke().StylusPoints);
        }
        /// <summary>
        /// Written by DrawingShape, read by UpdateInkStroke.
        /// </summary>
        Point alpha, beta, gamma, delta;


    }
}
