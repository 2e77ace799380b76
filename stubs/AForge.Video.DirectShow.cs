// Stand-in for AForge.Video.DirectShow, which the package registry here does not serve. A camera
// is a device, so this lists one stand-in camera that draws its own frames, with only the members
// that VideoCapture uses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using AForge.Video;

namespace AForge.Video.DirectShow
{
    /// <summary>
    /// The categories of device.
    /// </summary>
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = Guid.NewGuid();
    }

    /// <summary>
    /// One device, named by its moniker string.
    /// </summary>
    public class FilterInfo
    {
        public FilterInfo(string monikerString)
        {
            MonikerString = monikerString;
        }

        public string MonikerString { get; }
    }

    /// <summary>
    /// The devices of a category: the stand-in camera is the one video input device.
    /// </summary>
    public class FilterInfoCollection
    {
        private readonly List<FilterInfo> devices = new List<FilterInfo>();

        public FilterInfoCollection(Guid category)
        {
            if (category == FilterCategory.VideoInputDevice)
            {
                devices.Add(new FilterInfo("stand-in camera"));
            }
        }

        public int Count => devices.Count;

        public FilterInfo this[int index] => devices[index];
    }

    /// <summary>
    /// A frame size that the camera can deliver.
    /// </summary>
    public class VideoCapabilities
    {
        public VideoCapabilities(Size frameSize)
        {
            FrameSize = frameSize;
        }

        public Size FrameSize { get; }

        public override string ToString()
        {
            return FrameSize.Width + "x" + FrameSize.Height;
        }
    }

    /// <summary>
    /// The stand-in camera. Start runs a background thread that draws frames of the chosen size,
    /// 24 bits a pixel, and raises NewFrame with each until SignalToStop.
    /// </summary>
    public class VideoCaptureDevice
    {
        private const int FRAME_INTERVAL = 40;

        private Thread thread;

        private volatile bool isStopping;

        public VideoCaptureDevice(string deviceMoniker)
        {
            VideoCapabilities = new[]
            {
                new VideoCapabilities(new Size(848, 480)),
                new VideoCapabilities(new Size(640, 360)),
            };
        }

        public event NewFrameEventHandler NewFrame;

        /// <summary>
        /// The frame sizes the camera delivers: the same array on every read.
        /// </summary>
        public VideoCapabilities[] VideoCapabilities { get; }

        /// <summary>
        /// The frame size that the next Start uses.
        /// </summary>
        public VideoCapabilities VideoResolution { get; set; }

        public void Start()
        {
            if (thread != null && thread.IsAlive)
            {
                return;
            }
            isStopping = false;
            var size = VideoResolution.FrameSize;
            thread = new Thread(() => WorkerThread(size)) { IsBackground = true };
            thread.Start();
        }

        public void SignalToStop()
        {
            isStopping = true;
        }

        public void WaitForStop()
        {
            thread?.Join();
            thread = null;
        }

        /// <summary>
        /// Draws a white band along the top and a red bar that moves across the picture, so that
        /// each frame differs from the last and the top from the bottom.
        /// </summary>
        private void WorkerThread(Size size)
        {
            for (int count = 0; !isStopping; count++)
            {
                using (var frame = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb))
                {
                    using (var graphics = Graphics.FromImage(frame))
                    {
                        graphics.Clear(Color.Black);
                        graphics.FillRectangle(Brushes.White, 0, 0, size.Width, size.Height / 4);
                        graphics.FillRectangle(Brushes.Red, count * 8 % size.Width, 0, 40, size.Height);
                    }
                    NewFrame?.Invoke(this, new NewFrameEventArgs(frame));
                }
                Thread.Sleep(FRAME_INTERVAL);
            }
        }
    }
}
