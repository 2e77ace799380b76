namespace LanleVel.Controls.WPF.Models
{
    /// <summary>
    /// The view mode that ViewModeEventArgs reports.
    /// </summary>
    public enum ViewMode
    {
    }
}
