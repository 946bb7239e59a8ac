// Stand-ins for the few WPF types MainWindow.xaml.cs uses, so its code runs here, where WPF does not:
// the tests load the window and fire its timer by hand.
using System;

namespace System.Windows
{
    public class Window { }
    public class RoutedEventArgs : EventArgs { }
}

namespace System.Windows.Controls { }

namespace System.Windows.Documents { }

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        // The timer that was started last; a test fires its ticks.
        public static DispatcherTimer Last;
        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;
        public void Start() { Last = this; }
        public void Stop() { }
        public void Fire() { Tick?.Invoke(this, EventArgs.Empty); }
    }
}

namespace EventLogger
{
    public partial class MainWindow
    {
        private void InitializeComponent() { }
    }
}
