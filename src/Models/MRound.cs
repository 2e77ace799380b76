/*
 * Rubber-band circle whose diameter is the segment from StartPoint to EndPoint. DrawingShape
 * renders it directly, and UpdateInkStroke samples points along it to build an ink stroke, which
 * also feeds the dashed version.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using LanleVel.Controls.WPF.Models;
using LanleVel.Controls.WPF.CustomEventArgs;

namespace LanleVel.Controls.WPF.Models
{
  public class MRound : MRubberBandShape
  {
    public MRound(StylusPointCollection collection)
      : base(collection)
    { }

    protected override void DrawingShape(DrawingContext context, Pen pen, Point start, Point end)
    {
      double r, x, y;
      // Radius is half the start–end distance and the centre is their midpoint: (0,0) to (6,8)
      // gives r 5, centre (3,4).
      r = Math.Sqrt(Math.Pow(EndPoint.X - StartPoint.X, 2) + Math.Pow(EndPoint.Y - StartPoint.Y, 2)) / 2;
      x = (EndPoint.X + StartPoint.X) / 2;
      y = (EndPoint.Y + StartPoint.Y) / 2;
      context.DrawEllipse(null, pen, new Point(x, y), r, r);
    }

    /// <summary>
    /// The radius is rounded to a whole number. Points are sampled one x unit apart, left to right
    /// on the +y half, then right to left on the −y half, so the list runs round the circle. With r
    /// 5 and centre x 3, x runs −2..8, giving 11 points per half.
    /// </summary>
    public override Stroke UpdateInkStroke()
    {
      double r, x, y, minX, maxX;
      r = Math.Round(Math.Sqrt(Math.Pow(EndPoint.X - StartPoint.X, 2) + Math.Pow(EndPoint.Y - StartPoint.Y, 2)) / 2);
      x = (EndPoint.X + StartPoint.X) / 2;
      y = (EndPoint.Y + StartPoint.Y) / 2;
      minX = Math.Min(x - r, x + r);
      maxX = Math.Max(x - r, x + r);
      var stylusPoints = new StylusPointCollection();
      for (double i = minX; i <= maxX; i++)
      {
        stylusPoints.Add(RoundStylusPoint(new Point(x, y), r, i, true));
      }
      for (double i = maxX; i >= minX; i--)
      {
        stylusPoints.Add(RoundStylusPoint(new Point(x, y), r, i, false));
      }
      return CreateStroke(stylusPoints);
    }

    private StylusPoint RoundStylusPoint(Point center, double r, double x, bool sign)
    {
      double y = 0;
      if (sign)
      {
        // Abs keeps the square root's argument non-negative against rounding at the circle's ends.
        y = center.Y + Math.Sqrt(Math.Abs(Math.Pow(r, 2) - Math.Pow(x - center.X, 2)));
      }
      else
      {
        y = center.Y - Math.Sqrt(Math.Abs(Math.Pow(r, 2) - Math.Pow(x - center.X, 2)));
      }
      return new StylusPoint(x, y);
    }

    public override StrokeCollection UpdateDashedStroke()
    {
      // Dashes are cut from the same sampled circle points as the solid stroke.
      return CreateDashedStrokes(UpdateInkStroke().StylusPoints);
    }
  }
}
