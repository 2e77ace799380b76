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
  public class MRectangle : MRubberBandShape
  {
    public MRectangle(StylusPointCollection collection)
      : base(collection)
    { }

    /// <summary>
    /// Min and Abs let the drag go in any direction and still give a rectangle with non-negative
    /// size.
    /// </summary>
    protected override void DrawingShape(DrawingContext context, Pen pen, Point start, Point end)
    {
      double width = Math.Abs(end.X - start.X);
      double height = Math.Abs(end.Y - start.Y);
      double x = Math.Min(start.X, end.X);
      double y = Math.Min(start.Y, end.Y);
      Rect rect = new Rect(x, y, width, height);
      context.DrawRectangle(null, pen, rect);
    }

    public override Stroke UpdateInkStroke()
    {
      Point start, end;
      double minX, minY, maxX, maxY;
      start = StartPoint;
      end = EndPoint;
      minX = Math.Min(start.X, end.X);
      minY = Math.Min(start.Y, end.Y);
      maxX = Math.Max(start.X, end.X);
      maxY = Math.Max(start.Y, end.Y);
      var stylusPoints = new StylusPointCollection();
      // Corners go clockwise on screen from the top-left, and the first corner is repeated at the
      // end so the stroke closes.
      stylusPoints.Add(new StylusPoint(minX, minY));
      stylusPoints.Add(new StylusPoint(maxX, minY));
      stylusPoints.Add(new StylusPoint(maxX, maxY));
      stylusPoints.Add(new StylusPoint(minX, maxY));
      stylusPoints.Add(new StylusPoint(minX, minY));
      return CreateStroke(stylusPoints);
    }
  }
}
