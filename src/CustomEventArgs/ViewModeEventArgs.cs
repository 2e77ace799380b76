/*
 * Event data carrying one ViewMode value that handlers can read or set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using LanleVel.Controls.WPF.Models;

namespace LanleVel.Controls.WPF.CustomEventArgs
{
  public class ViewModeEventArgs : EventArgs
  {
    public ViewMode Value { get; set; }
  }
}
