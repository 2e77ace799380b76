using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Ink;
using System.Linq;
namespace LanleVel.Controls.WPF.Models
{
    /// <summary>
    /// the extended base class of RubberBand shape
    /// it contains some frequent constants that will be
    ///  used in the process of generating shapes.
    /// </summary>
    public abstract class MRubberBandShape : MShape
    {
        /// <summary>
        /// Method for abstract factory using to draw shapes
        /// </summary>
        /// <param name="context">The current drawing context</param>
        /// <param name="start">drawing start point</param>
        /// <param name="end">drawing end point</param>
        protected abstract void DrawingShape(DrawingContext context, Pen pen, Point start, Point end);

        /// <summary>
        /// generate my own Pen object in OOP RuleS
        /// </summary>
        private Pen pen;

        private Point startPoint;

        /// <summary>
        /// Start point of this ruberband shape
        /// </summary>
        public Point StartPoint
        {
            get { return startPoint; }
            protected set { startPoint = value; }
        }

        private Point endPoint;

        /// <summary>
        /// EndPoint of this ruberband Shape 
        /// </summary>
        public Point EndPoint
        {
            get { return endPoint; }
            protected set { endPoint = value; }
        }


        /// <summary>
        /// default constructor
        /// </summary>
        /// <param name="collection">StylusPointCollection</param>
        public MRubberBandShape(StylusPointCollection collection) : base(collection) { }

        /// <summary>
        /// wrap the object's `Draw` method.
        /// because i don't like the `DrawCore` method has this implment making me  confused
        /// using this `protected Override` to make this class more readable ....
        /// 
        /// Note: the latter of each costructor call `base`pre construc in the base class
        ///       so you don't have to add this instance in to InkCanvas but use the drawcore to generate your custom shapes  
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="drawingAttributes"></param>
        protected override void DrawCore(DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            // The pen is built on the first draw and then reused, so colour, opacity, size or line
            // type changed after the first preview do not reach the pen.
            pen = pen ?? new Pen()
            {
                Brush = new SolidColorBrush(MergeColor()),
                Thickness = Size,
                DashStyle = GenerateDashStyle(LineType),
            };


            // get the start point
            StartPoint = StylusPoints.First().ToPoint();
            // get the end point of this traject
            EndPoint = StylusPoints.Last().ToPoint();

            // Round caps are set on every draw, including on a pen that is being reused.
            pen.EndLineCap = PenLineCap.Round;
            pen.StartLineCap = PenLineCap.Round;

            // Each subclass draws the preview and also records the geometry that UpdateInkStroke
            // reads later.
            DrawingShape(drawingContext, pen, StartPoint, EndPoint);
        }
    }
}
