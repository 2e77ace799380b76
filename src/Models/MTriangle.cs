using System;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
namespace LanleVel.Controls.WPF.Models
{
    /// <summary>
    /// Shape in danamic line model while drawing and 
    /// once when you deciede to draw the shape completely
    /// you will using `UpdateInkStroke method` provided 
    /// by this class to generate a the InkStroke of this Type
    /// </summary>
    public class MTriangle : MRubberBandShape
    {
        /// <summary>
        /// Constructor of MTriangle
        /// </summary>
        /// <param name="collection"></param>
        public MTriangle(StylusPointCollection collection) : base(collection) { }
        /// <summary>
        /// Sorting the corners makes the triangle the same whichever way the user drags: the base
        /// lies along the larger Y and the apex sits at the smaller Y, centred.
        /// </summary>
        protected override void DrawingShape(DrawingContext context,Pen pen, Point start, Point end)
        {
            var minX = Math.Min(start.X, end.X);
            var maxX = Math.Max(start.X, end.X);
            var minY = Math.Min(start.Y, end.Y);
            var maxY = Math.Max(start.Y, end.Y);
            alpha = new Point(minX, maxY);
            beta = new Point(((maxX - minX) / 2) + minX, minY);
            gamma = new Point(maxX, maxY);

            context.DrawLine(pen, alpha, beta);
            context.DrawLine(pen, beta, gamma);
            context.DrawLine(pen, gamma, alpha);
        }
        public override Stroke UpdateInkStroke()
        {
            // The stroke goes back to alpha so the outline closes; it repeats the corners stored
            // by the last preview draw.
            StylusPointCollection s = new StylusPointCollection();
            s.Add(new StylusPoint(alpha.X, alpha.Y));
            s.Add(new StylusPoint(beta.X, beta.Y));
            s.Add(new StylusPoint(gamma.X, gamma.Y));
            s.Add(new StylusPoint(alpha.X, alpha.Y));

            return CreateStroke(s);

        }

        public override StrokeCollection UpdateDashedStroke()
        {
            return CreateDashedStrokes(UpdateInkStroke().StylusPoints);
        }
        Point alpha, beta, gamma;
    }
}
