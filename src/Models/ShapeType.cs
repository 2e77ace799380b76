namespace LanleVel.Controls.WPF.Models
{
    /// <summary>
    /// What the pointer does on PaintControls: draw a shape, draw freehand ink, or erase.
    /// </summary>
    public enum ShapeType
    {
        Arrow,
        Ellipse,
        Rectangle,
        StraightLine,
        Triangle,
        Round,
        InstantInk,
        Polygon,
        EraserByPoint,
        EraserByShape
    }
}
