/*
 * Polygon rubber-band shape whose DrawingShape returns at once, so the base DrawCore still builds
 * its pen and sets StartPoint and EndPoint but paints nothing on the context.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using System.Windows.Ink;
namespace LanleVel.Controls.WPF.Models
{

    public class MPolygon : MRubberBandShape
    {
        public MPolygon(StylusPointCollection collection) : base(collection)
        {
        }

        protected override void DrawingShape(DrawingContext context,Pen pen, Point start, Point end)
        {
            return;
        }

        public override Stroke UpdateInkStroke()
        {
            throw new NotImplementedException();
        }

        public override StrokeCollection UpdateDashedStroke()
        {
            throw new NotImplementedException();
        }
    }
}
