/*
 * Lets a FrameworkElement be dragged with the left mouse button inside its parent Canvas while
 * keeping it within that canvas. A press finds the parent canvas, records where in the element the
 * press landed and captures the mouse. Each later move while dragging sets Canvas.Left/Top to the
 * pointer position minus that offset, after HitTestToBound clamps it. Releasing the button ends
 * the drag. The canvas is taken as the element's direct visual parent.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Controls;

namespace LanleVel.Controls.WPF.Behaviors
{
  public class DragMoveBehavior : Behavior<FrameworkElement>
  {
    private System.Windows.Controls.Canvas canvas;
    private bool isDragging;
    private Point mouseOffset;

    protected override void OnAttached()
    {
      base.OnAttached();
      AssociatedObject.MouseLeftButtonDown += AssociatedObjectMouseLeftButtonDown;
      AssociatedObject.MouseMove += AssociatedObjectMouseMove;
      AssociatedObject.MouseLeftButtonUp += AssociatedObjectMouseLeftButtonUp;
    }

    protected override void OnDetaching()
    {
      base.OnDetaching();
      AssociatedObject.MouseLeftButtonDown -= AssociatedObjectMouseLeftButtonDown;
      AssociatedObject.MouseMove -= AssociatedObjectMouseMove;
      AssociatedObject.MouseLeftButtonUp -= AssociatedObjectMouseLeftButtonUp;
    }

    void AssociatedObjectMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Looked up on the first press only and reused for later drags.
      canvas = canvas ?? VisualTreeHelper.GetParent(AssociatedObject) as System.Windows.Controls.Canvas;
      isDragging = true;
      // Offset of the grab point inside the element, so the element keeps that point under the
      // cursor instead of jumping its corner to it.
      mouseOffset = e.GetPosition(AssociatedObject);
      // Capture keeps move and up events arriving when a fast drag leaves the element's bounds.
      AssociatedObject.CaptureMouse();
      AssociatedObject.Cursor = System.Windows.Input.Cursors.SizeAll;
    }

    void AssociatedObjectMouseMove(object sender, MouseEventArgs e)
    {
      if (isDragging && (e.LeftButton == MouseButtonState.Pressed))
      {
        var mousePosition = e.GetPosition(canvas);
        // Example: pointer at (150,80) on the canvas with offset (10,5) gives Left 140, Top 75
        // before clamping.
        MeasureLocation(mousePosition.X - mouseOffset.X, mousePosition.Y - mouseOffset.Y);
      }
    }

    void MeasureLocation(double x, double y)
    {
      HitTestToBound(ref x, ref y);
      AssociatedObject.SetValue(Canvas.TopProperty, y);
      AssociatedObject.SetValue(Canvas.LeftProperty, x);
    }

    /// <summary>
    /// Clamps each axis on its own. If the element fits, x stays in [0, container−actual]: canvas
    /// 300 wide, element 100, x 250 becomes 200. If it is larger, x stays in [container−actual, 0],
    /// so it keeps covering the canvas: element 400 gives x in [−100, 0].
    /// </summary>
    void HitTestToBound(ref double x, ref double y)
    {
      var actual = AssociatedObject.RenderSize;
      var container = canvas.RenderSize;
      //HitTest X
      if (actual.Width > container.Width)
      {
        var min = container.Width - actual.Width;
        if (x > 0)
        {
          x = 0;
        }
        if (x < min)
        {
          x = min;
        }
      }
      else
      {
        var max = container.Width - actual.Width;
        if (x < 0)
        {
          x = 0;
        }
        if (x > max)
        {
          x = max;
        }
      }
      //HitTest Y
      if (actual.Height > container.Height)
      {
        var min = container.Height - actual.Height;
        if (y > 0)
        {
          y = 0;
        }
        if (y < min)
        {
          y = min;
        }
      }
      else
      {
        var max = container.Height - actual.Height;
        if (y < 0)
        {
          y = 0;
        }
        if (y > max)
        {
          y = max;
        }
      }
    }

    void AssociatedObjectMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      if (isDragging)
      {
        AssociatedObject.ReleaseMouseCapture();
        AssociatedObject.Cursor = System.Windows.Input.Cursors.Arrow;
        isDragging = false;
      }
    }
  }
}
