using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace LanleVel.Controls.WPF.Models
{
    /// <summary>
    /// the extended base class of the Stroke class
    /// it provide a series of property methods to expand this object
    /// using this model to generate some kind of Shapes.
    /// </summary>
    public abstract class MShape : System.Windows.Ink.Stroke
    {
        /// <summary>
        /// The scale the dashedline width in DrawCore method.
        /// </summary>
        protected const double DASHED_SCALE = 3;

        /// <summary>
        /// Merge the Color and opacity to  a new color instance,
        /// </summary>
        /// <returns>Color</returns>
        protected Color MergeColor()
        {
            // Opacity is scaled onto the 0-255 alpha channel, so 0.5 gives alpha 127 because the
            // cast truncates; values outside 0..1 are not clamped before the byte cast.
            return Color.FromArgb((byte)(255.0 * opacity), color.R, color.G, color.B);
        }
        /// <summary>
        /// Generate a new instance of Stroke
        /// </summary>
        /// <param name="collection">stylus point Collections</param>
        /// <returns></returns>
        protected Stroke CreateStroke(StylusPointCollection collection)
        {
            // The returned stroke is a new plain Stroke holding the merged colour and Size as both
            // width and height; this shape's own drawing attributes are not copied onto it.
            return new Stroke(collection)
            {
                DrawingAttributes = new System.Windows.Ink.DrawingAttributes()
                {
                    Color = MergeColor(),
                    Width = Size,
                    Height = Size,
                }
            };
        }
        /// <summary>
        /// Cuts the outline through the given points into dashes: walking along it by distance,
        /// each dash and each gap is Size * DASHED_SCALE long, and a dash carries on round a corner.
        /// </summary>
        /// <param name="outline">the points of the finished outline</param>
        /// <returns>one stroke a dash, each made by CreateStroke</returns>
        protected StrokeCollection CreateDashedStrokes(StylusPointCollection outline)
        {
            var strokes = new StrokeCollection();
            var length = Size * DASHED_SCALE;
            var dash = new StylusPointCollection { outline[0] };
            var isDash = true;
            // What is left of the current dash or gap.
            var remaining = length;
            for (int i = 1; i < outline.Count; i++)
            {
                Point from = outline[i - 1].ToPoint(), to = outline[i].ToPoint();
                var step = to - from;
                // How far along this segment the walk is.
                double walked = 0;
                while (step.Length - walked >= remaining)
                {
                    walked += remaining;
                    var cut = from + step * (walked / step.Length);
                    if (isDash)
                    {
                        dash.Add(new StylusPoint(cut.X, cut.Y));
                        strokes.Add(CreateStroke(dash));
                    }
                    else
                    {
                        dash = new StylusPointCollection { new StylusPoint(cut.X, cut.Y) };
                    }
                    isDash = !isDash;
                    remaining = length;
                }
                remaining -= step.Length - walked;
                if (isDash)
                {
                    dash.Add(outline[i]);
                }
            }
            if (isDash)
            {
                strokes.Add(CreateStroke(dash));
            }
            return strokes;
        }
        private LineType lineType;

        public LineType LineType
        {
            get { return lineType; }
            set { lineType = value; }
        }

        /// <summary>
        /// Constructor of MShape
        /// </summary>
        /// <param name="collection">The collection of stylus points</param>
        public MShape(StylusPointCollection collection) : base(collection) { }
        /// <summary>
        /// abstract method of UpdateInkStroke
        /// </summary>
        /// <returns>Stroke</returns>
        public abstract Stroke UpdateInkStroke();

        /// <summary>
        /// Returns the finished shape as a set of separate strokes so that a dashed line can be
        /// stored as ink.
        /// </summary>
        public abstract StrokeCollection UpdateDashedStroke();

        /// <summary>
        /// Solid and any unlisted line type give a null dash style, which a Pen draws as a
        /// continuous line.
        /// </summary>
        protected DashStyle GenerateDashStyle(LineType type)
        {
            switch (type)
            {
                case LineType.Solid:
                    return null;
                case LineType.Dashed:
                    // The second argument is the dash offset, so the pattern starts shifted along
                    // the line.
                    return new DashStyle(new double[] { 2, 4, 2 }, 4);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Color of this shape.
        /// </summary>
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }
        /// <summary>
        /// opacity of this shape
        /// </summary>
        public double Opacity
        {
            get { return opacity; }
            set { opacity = value; }
        }
        /// <summary>
        /// the size of this shape.
        /// the width for rubberband or the drawingattributes width for interactiveInk
        /// </summary>
        public double Size
        {
            get { return size; }
            set { size = value; }
        }

        private Color color = Colors.Black;

        private double opacity = 1;

        private double size = 1;



    }
}
