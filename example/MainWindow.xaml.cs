using System.Windows;
using LanleVel.Controls.WPF.Behaviors;

namespace Example
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // The host attaches the behaviour, so the box can be dragged inside its canvas.
            new DragMoveBehavior().Attach(Box);
        }
    }
}
