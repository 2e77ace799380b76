/*
 * Shows an image: setting the ImageSource dependency property runs a static change callback, which
 * passes the new value on to IM's Source.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LanleVel.Controls.WPF
{
    /// <summary>
    /// Shows the image in its ImageSource.
    /// </summary>
    public partial class ImageViewer : UserControl
    {
        #region ImageSourceProperty

        /// <summary>
        /// The default is null, and WPF runs the callback only when the value actually changes, so
        /// setting the same source again does nothing.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register(
            "ImageSource", typeof(ImageSource), typeof(ImageViewer),
            new FrameworkPropertyMetadata(null, ImageSourcePropertyChangedCallback));

        /// <summary>
        /// 显示的图像
        /// </summary>
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        private static void ImageSourcePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var imageViewer = d as ImageViewer;
            imageViewer.IM.Source = (ImageSource)e.NewValue;
        }

        #endregion

        public ImageViewer()
        {
            // Loads the markup that creates IM, which the change callback writes to.
            InitializeComponent();
        }
    }
}
