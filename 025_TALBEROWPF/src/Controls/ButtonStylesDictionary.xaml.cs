/*
 * Code-behind for a resource dictionary whose OK click handler walks up the clicked button's
 * logical Parent chain to the nearest Dialog and calls its OnOK.
 */
using System.Windows;
using System.Windows.Controls;
using TALBERO.WPF.Views;

namespace TALBERO.WPF.Controls
{
    /// <summary>
    /// Interaction logic for ButtonStylesDictionary.xaml
    /// </summary>
    public partial class ButtonStylesDictionary
    {
        public ButtonStylesDictionary()
        {
            InitializeComponent();
        }

        private void OnOKClick( object sender, RoutedEventArgs e )
        {
            var clickTarget = e.Source as Button;

            var parent = clickTarget.Parent as FrameworkElement;
            
            // Only the nearest Dialog is notified; if the chain ends or reaches a
            // non-FrameworkElement first, the click does nothing.
            while( parent != null )
            {
                var dialog = parent as Dialog;
                if (dialog != null)
                {
                    dialog.OnOK();
                    return;
                }
                else
                {
                    parent = parent.Parent as FrameworkElement;
                }
            }
        }
    }
}
