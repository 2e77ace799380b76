using System;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;
using System.Windows.Ink;
namespace LanleVel.Controls.WPF.Models
{
    public class MStraightLine : MRubberBandShape
    {
        /// <summary>
        /// construction method of  MStraightLine
        /// </summary>
        /// <param name="collection"></param>
        public MStraightLine(StylusPointCollection collection) : base(collection)
        {
        }
        protected override void DrawingShape(DrawingContext context, Pen pen, Point start, Point end)
        {
            context.DrawLine(pen, start, end);
        }

        public override Stroke UpdateInkStroke()
        {

            Point start = StartPoint;
            Point end = EndPoint;

            StylusPointCollection stylusPoints = new StylusPointCollection();

            stylusPoints.Add(new StylusPoint(start.X, start.Y));
            stylusPoints.Add(new StylusPoint(end.X, end.Y));

            return CreateStroke(stylusPoints);
        }

        public override StrokeCollection UpdateDashedStroke()
        {
            StrokeCollection strokeCollection = new StrokeCollection();
            Point start = StartPoint;
            Point end = EndPoint;
            // the width is as same as the Size multiuplty 3
            var scaleWidth = Size * DASHED_SCALE;

            StylusPointCollection temporaryCollection;

            double xDiff, yDiff, xDifferential, yDifferential;

            int count = 0;
            // A zero-length line stays one stroke. A vertical one takes the branch below, where
            // its infinite slope gives Atan a right angle.
            if (end == start)
            {
                temporaryCollection = new StylusPointCollection();
                temporaryCollection.Add(new StylusPoint(start.X, start.Y));
                temporaryCollection.Add(new StylusPoint(end.X, end.Y));

                strokeCollection.Add(CreateStroke(temporaryCollection));
                return strokeCollection;
            }
            /// eg: start = new Point(100,100) end = new Point(300,100)
            else
            {
                // Slope of the line, used to find its direction angle.
                double slope = (end.Y - start.Y) / (end.X - start.X);
                // The absolute value may be greater than 45°pi/4 = 0.785...
                var angle = Math.Atan(slope);
                if (start.X > end.X)
                {
                    // Atan covers only the right half-plane; adding pi points the direction along
                    // a right-to-left drag.
                    angle = Math.Atan(slope) + Math.PI;
                }
                var distanceX = end.X - start.X;
                var distanceY = end.Y - start.Y;

                // Each step is Size*3 along the line, so Size 2 gives a step of 6 and dash
                // segments of 6.
                xDifferential = scaleWidth * Math.Cos(angle);
                yDifferential = scaleWidth * Math.Sin(angle);

                // Every dash is shifted forward by 0.65 of a step.
                xDiff = xDifferential * 0.65;

                yDiff = yDifferential * 0.65;

                count = 0;
                // A horizontal line has no Y step, so the count is taken along X; otherwise along
                // Y to avoid dividing by a zero X step.
                if (distanceY == 0)
                {
                    // the scale of count is along with the x dirction
                    count = (int)(distanceX / xDifferential);
                }
                else
                {
                    // the scale of count is along with the y direction;
                    count = Math.Abs((int)(distanceY / yDifferential));
                }

                // Only even steps become dashes, which leaves an equal gap between them; a line 60
                // long with step 6 has count 10 and gives 5 dashes.
                for (int i = 0; i < count; i += 2)
                {
                    StylusPointCollection temporary = new StylusPointCollection();

                    double aX = start.X + (xDifferential * i) + xDiff;
                    double aY = start.Y + yDifferential * i + yDiff;
                    double bX = start.X + (xDifferential * (i + 1)) + xDiff;
                    double bY = start.Y + (yDifferential * (i + 1)) + yDiff;

                    temporary.Add(new StylusPoint(aX, aY));
                    temporary.Add(new StylusPoint(bX, bY));

                    strokeCollection.Add(CreateStroke(temporary));
                }

                return strokeCollection;
            }

        }
    }
}
