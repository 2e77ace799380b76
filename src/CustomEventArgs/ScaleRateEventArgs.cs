/*
 * Event data carrying one settable double, ScaleRate, to its handlers.
 */
using System;
namespace LanleVel.Controls.WPF.CustomEventArgs
{
    public class ScaleRateEventArgs : EventArgs
    {
        public double ScaleRate { set; get; }
        
    }
}
