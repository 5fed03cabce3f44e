/*
 * Shows a modal wait window on its own STA thread with its own dispatcher, so the window stays
 * live while the calling thread is busy. The window is given the owner's centre point and centres
 * itself on load. WaitMessage keeps the current window and a shown flag in static fields shared by
 * all overloads. There are two ways to use it. One runs a delegate synchronously between showing
 * and closing the window. The other is a separate Show(owner) and Close pair. Closing shuts down
 * the window's dispatcher, which ends its ShowDialog and its thread.
 */
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace TALBERO.WPF.Utils
{
    /// <summary>
    /// Логика взаимодействия для WaitMessageBox.xaml
    /// </summary>
    public partial class WaitMessageBox : Window
    {
        public WaitMessageBox()
        {
            InitializeComponent();
        }

        public WaitMessageBox(double left, double top)
        {
            // Left and Top hold the desired centre, not the corner, until Window_Loaded corrects
            // them.
            this.Left = left;
            this.Top = top;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Once the size is known, it shifts by half: a centre at 500 with width 200 gives Left
            // 400.
            Left = Left - this.ActualWidth / 2;
            Top = Top - this.ActualHeight / 2;
        }
    }

    public static class WaitMessage
    {
        private static WaitMessageBox messageBox;
        private static bool shown;

        public static void Show(Window owner, WorkAction workDelegate)
        {
            // Any earlier box's dispatcher is shut down before a new one is started.
            if (messageBox != null)
                messageBox.Dispatcher.InvokeShutdown();

            var window = owner ?? Application.Current.MainWindow;
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            // The centre is computed here because the owner window belongs to the calling thread
            // and cannot be read from the new thread.
            var top = window.Top + window.ActualHeight / 2;
            var left = window.Left + window.ActualWidth / 2;

            var thread = new Thread(() =>
                                        {
                                            messageBox = new WaitMessageBox(left, top);
                                            messageBox.ShowDialog();
                                        });
            // WPF windows require an STA thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            try
            {
                // The work runs on the calling thread while the wait window runs on its own.
                workDelegate();
            }
            finally
            {
                // Spins until the other thread has assigned messageBox, because the work can
                // finish before the window is created.
                do
                {
                } while (messageBox == null);

                Mouse.OverrideCursor = null;
                messageBox.Dispatcher.InvokeShutdown();

                messageBox = null;
            }
        }

        public static void Show(WorkAction workDelegate)
        {
            Show(null, workDelegate);
        }
        
        public static void Show()
        {
            Show(null as Window);
        }

        public static void Show(Window owner)
        {
            // If a box already exists, this returns without showing a second one. Unlike the
            // delegate overload, it does not change the cursor.
            if (messageBox != null)
                return;

            // The flag lets Close know a box was requested even before the thread has assigned
            // messageBox.
            shown = true;

            var window = owner ?? Application.Current.MainWindow;

            var top = window.Top + window.ActualHeight / 2;
            var left = window.Left + window.ActualWidth / 2;

            var thread = new Thread(() =>
            {
                messageBox = new WaitMessageBox(left, top);
                messageBox.ShowDialog();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Close()
        {
            // Close without a matching Show(owner) returns at once instead of spinning forever.
            if (!shown)
                return;

            do
            {
            } while (messageBox == null);

            messageBox.Dispatcher.InvokeShutdown();

            messageBox = null;
            shown = false;
        }
    }
}
