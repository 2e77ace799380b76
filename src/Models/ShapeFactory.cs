using System;
using System.Windows.Input;
namespace LanleVel.Controls.WPF.Models
{
    /// <summary>
    /// the shape factory class using to generate a kind of shape instance
    /// </summary>
    /// <example>
    ///  var shape = ShapeFactory.BuildShapeInstance(ShapeType.Ellipse, collection);
    /// </example> 
    public class ShapeFactory
    {
        /// <summary>
        /// Build a reference of MShape using abstract factory using a instance of StylusPointCollection
        /// </summary>
        /// <param name="type">the type of shape</param>
        /// <param name="parameter">the parameter of stylus point</param>
        /// <returns></returns>
        public static MShape BuildShapeInstance(ShapeType type, StylusPointCollection parameter)
        {
            // Maps each shape type to its model; any other value, including Polygon, throws
            // ArgumentException.
            switch (type)
            {
                case ShapeType.Arrow:
                    return new MArrow(parameter);
                case ShapeType.Ellipse:
                    return new MEllipse(parameter);
                case ShapeType.Rectangle:
                    return new MRectangle(parameter);
                case ShapeType.StraightLine:
                    return new MStraightLine(parameter);

                case ShapeType.Triangle:
                    return new MTriangle(parameter);
                case ShapeType.Round:
                    return new MRound(parameter);
                case ShapeType.InstantInk:
                    return new MInstantInk(parameter);
                default:
                    throw new ArgumentException("UnSupposed Arguments Type!");
            }
        }
    }
}
