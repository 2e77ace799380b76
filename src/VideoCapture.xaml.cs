using AForge.Video;
using AForge.Video.DirectShow;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.Windows.Interop;

namespace LanleVel.Controls.WPF
{
    /// <summary>
    /// Interaction logic for VideoCapture.xaml
    /// </summary>
    public partial class VideoCapture : UserControl, IDisposable
    {
        /// <summary>
        /// 摄像头捕获分辨率
        /// </summary>
        private int width = 848, height = 480;

        #region  AForge Tools

        /// <summary>
        /// 图像颜色类型
        /// </summary>
        private PixelFormat PIXEL_FORMAT = PixelFormats.Bgr24;

        /// <summary>
        /// bmp图像头字节偏移量
        /// </summary>
        private const int BMP_OFFSET = 54;

        const int COLOR_MODE = 3;

        private const double DPI = 96.0;

        private const int FPS = 100;

        MemoryStream ms = new MemoryStream();

        #endregion

        /// <summary>
        /// 图像数据的缓冲区
        /// </summary>
        WriteableBitmap bitmap, space;

        /// <summary>
        /// 　需要刷新的区域
        /// </summary>
        Int32Rect screen;

        /// <summary>
        /// 图像数据的字节数组
        /// </summary>
        byte[] buffer;

        BackgroundWorker worker = new BackgroundWorker();

        /// <summary>
        /// 是否终止视频流
        /// </summary>
        bool isExit;

        #region Property

        /// <summary>
        /// 视频设备列表（如摄像头）
        /// </summary>
        public FilterInfoCollection DeviceCollection { get; private set; }

        /// <summary>
        /// 当前视频设备
        /// </summary>
        public VideoCaptureDevice CurrentCapture { private get; set; }

        /// <summary>
        /// 视频设备支持分辨率列表
        /// </summary>
        public VideoCapabilities[] VideoCapabilities { get; private set; }

        /// <summary>
        /// 当前视频设备的分辨率
        /// </summary>
        public VideoCapabilities CurrentCapabilities { private get; set; }

        /// <summary>
        /// 指示当前摄像头是否正在工作
        /// </summary>
        public bool IsBusy { get; set; }

        #endregion

        #region Event

        /// <summary>
        /// Initialized事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InitializedAttribute(object sender, EventArgs e)
        {
            // Runs on Initialized, before Loaded starts capture, so the device and its
            // capabilities exist by then. Without a video input device the control stays idle.
            DeviceInspection();
        }

        #endregion

        /// <summary>
        /// 设备寻检
        /// </summary>
        private void DeviceInspection()
        {
            //获取电脑可用视频设备（摄像头）列表
            DeviceCollection = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            // No device to connect: CurrentCapture stays null, and start and stop do nothing.
            if (DeviceCollection.Count == 0) return;
            //连接摄像头设备（列表中最后一个设备）
            CurrentCapture = new VideoCaptureDevice(DeviceCollection[DeviceCollection.Count - 1].MonikerString);
            //获取该摄像头支持的分辨率列表,主要是视频大小的设置
            VideoCapabilities = CurrentCapture.VideoCapabilities;
            //获取设备当前默认分辨率
            CurrentCapabilities = VideoCapabilities.FirstOrDefault();
        }

        /// <summary>
        /// 启动摄像头
        /// </summary>
        private void StartVideoCapture()
        {
            if (CurrentCapture == null) return;
            //摄像头分辨率下拉框
            CB.ItemsSource = VideoCapabilities;
            // Set before starting, so that a later resolution change stops and restarts the
            // device.
            IsBusy = true;

            //设置摄像头分辨率
            CurrentCapture.VideoResolution = CurrentCapabilities;
            //设置默认分辨率宽与高
            width = CurrentCapture.VideoResolution.FrameSize.Width;
            height = CurrentCapture.VideoResolution.FrameSize.Height;
            LB.Content = "分辨率:" + width + "X" + height;

            // create bitmap & buffer

            //创建写入缓冲区
            bitmap = new WriteableBitmap(width, height, DPI, DPI, PIXEL_FORMAT, null);
            I.ImageSource = bitmap;

            // Covers the whole frame, so every frame repaints the full bitmap.
            screen = new Int32Rect(0, 0, width, height);

            // buffer to store image data

            buffer = new byte[width * height * COLOR_MODE];

            // Attached only after the bitmap and buffer exist, so the first frame has a target.
            // Detached first, so that a start while capture runs (Loaded, then 启动) still leaves
            // one handler: a second one would flip each frame back before saving it.
            CurrentCapture.NewFrame -= OnFrameReceived;
            CurrentCapture.NewFrame += OnFrameReceived;


            // start device
            CurrentCapture.Start();
        }

        /// <summary>
        /// 停止摄像头
        /// </summary>
        private void StopVideoCapture()
        {
            if (CurrentCapture == null) return;
            IsBusy = false;
            // detach event
            CurrentCapture.NewFrame -= OnFrameReceived;

            // signal to stop & wait
            CurrentCapture.SignalToStop();
            // Blocks until the capture thread has exited, so a restart never overlaps a running
            // device.
            CurrentCapture.WaitForStop();
        }

        /// <summary>
        /// 切换视频分辨率
        /// </summary>
        private void SwitchVideoResolution(VideoCapabilities capabilities)
        {
            if (IsBusy)
            {
                // The device must be stopped before the resolution changes. StartVideoCapture then
                // applies the new size and rebuilds the bitmap and buffer to match.
                StopVideoCapture();
                CurrentCapabilities = capabilities;
                StartVideoCapture();
            }
            else
            {
                // When idle, the choice is only stored and is applied on the next start.
                CurrentCapabilities = capabilities;
            }
        }

        /// <summary>
        /// 帧接受事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnFrameReceived(object sender, NewFrameEventArgs args)
        {
            // buffer to hold image data from device

            System.Drawing.Bitmap frame = args.Frame;

            // The stream is shared across frames. Truncating it first makes ToArray return only
            // the current frame's BMP.
            ms.SetLength(0);
            // A BMP stores its rows bottom row first, so the frame is flipped before it is saved
            // and its rows reach the bitmap top row first.
            frame.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipY);
            frame.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);

            byte[] buffer = ms.ToArray();

            // The WriteableBitmap belongs to the UI thread, so the write is handed to it without
            // waiting: a stop blocks the UI thread in WaitForStop, and a synchronous call would
            // wait for it in turn. The frame is disposed once this handler returns, and a
            // resolution switch replaces the bitmap and rect, so the write takes its own.
            int stride = frame.Width * COLOR_MODE;
            WriteableBitmap target = bitmap;
            Int32Rect rect = screen;
            this.Dispatcher.BeginInvoke(new Action(() => {

                // Skips the 54-byte BMP header and reads rows with a stride of width times 3
                // bytes. At 848x480 that is a stride of 2544 bytes and 1,221,120 bytes of pixel
                // data.
                target.WritePixels(rect, buffer, stride, BMP_OFFSET);
            }));
        }

        /// <summary>
        /// 控件释放
        /// </summary>
        public void Dispose()
        {
            // The device is stopped first, so no frame reaches the stream once it is disposed.
            StopVideoCapture();
            ms.Dispose();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public VideoCapture()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 启动视频
        /// </summary>
        private void StartSpaceScreen()
        {
            worker.DoWork += VideoStreamTask;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 终止视频
        /// </summary>
        private void StopSpaceScreen()
        {
            worker.DoWork -= VideoStreamTask;
            isExit = true;
        }

        /// <summary>
        /// 子线程不断更新图像
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VideoStreamTask(object sender, DoWorkEventArgs e)
        {
            Int32Rect repaintArea = new Int32Rect(0, 0, width, height);
            var ran = new Random();
            byte[] buffer = new byte[width * height * COLOR_MODE];
            // Loops until StopSpaceScreen sets isExit.
            while (!isExit)
            {
                ran.NextBytes(buffer); // 填充
                Dispatcher.BeginInvoke(new Action(() =>
                                space.WritePixels(repaintArea, buffer, width * COLOR_MODE, 0)
                                ));
                // Limits noise updates to about 100 per second.
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// 启动摄像头捕获
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VideoStartClick(object sender, RoutedEventArgs e)
        {
            // Ends the noise loop before the camera takes over the display.
            StopSpaceScreen();
            StartVideoCapture();
        }

        /// <summary>
        /// 终止摄像头捕获
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VideoStopClick(object sender, RoutedEventArgs e)
        {
            StopVideoCapture();
        }

        /// <summary>
        /// 视频分辨率选择下拉框切换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VideoCapabilities capabilities = CB.SelectedItem as VideoCapabilities;
            SwitchVideoResolution(capabilities);
        }
    }
}
