// Stand-in for AForge.Video, which the package registry here does not serve: the frame event
// that VideoCapture receives from the stand-in camera in AForge.Video.DirectShow.cs.
using System;
using System.Drawing;

namespace AForge.Video
{
    /// <summary>
    /// Carries one frame from the camera.
    /// </summary>
    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame)
        {
            Frame = frame;
        }

        /// <summary>
        /// The frame; it is disposed once the handlers return.
        /// </summary>
        public Bitmap Frame { get; }
    }

    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);
}
