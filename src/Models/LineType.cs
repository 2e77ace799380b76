namespace LanleVel.Controls.WPF.Models
{
    /// <summary>
    /// How a shape's outline is drawn.
    /// </summary>
    public enum LineType
    {
        Solid,
        Dashed
    }
}
