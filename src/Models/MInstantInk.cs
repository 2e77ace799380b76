using System;
using System.Windows.Ink;
using System.Windows.Input;
namespace LanleVel.Controls.WPF.Models
{
    /// <summary>
    /// it's a  quiet simple shape ,and you
    /// can done it in the `InkCollect Event` provided by wpf
    /// but this class makes the code more readable and easy to use.
    /// the encapiusmeuse you can apt the shape build from the `Updateink`
    /// method provided by this class.
    /// </summary>
    /// example: 
    /// var MMyInstantInk = new MInstantInk(Mcollection);
    /// instance i = MMyInstantInk.UpdateInkstroke();
    /// mystrokecollection.add(i);
    public class MInstantInk : MShape
    {
        /// <summary>
        /// get into thisl cass
        /// </summary>
        /// <param name="collection"></param>
        public MInstantInk(StylusPointCollection collection) : base(collection) { }

        /// <summary>
        /// the super class's drawcore method
        /// generate the  drawinAttribute and call the based method
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="drawingAttributes"></param>
        protected override void DrawCore(System.Windows.Media.DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            // The attributes given to DrawCore are overwritten with this shape's colour and size
            // before the base stroke renders, so the freehand preview follows these properties.
            drawingAttributes.Color = MergeColor();
            drawingAttributes.Width = Size;
            drawingAttributes.Height = Size;

            base.DrawCore(drawingContext, drawingAttributes);
        }
        public override Stroke UpdateInkStroke()
        {
            // Keeps every collected point of the freehand path.
            return CreateStroke(this.StylusPoints);
        }

        public override StrokeCollection UpdateDashedStroke()
        {
            return CreateDashedStrokes(StylusPoints);
        }

    }
}
