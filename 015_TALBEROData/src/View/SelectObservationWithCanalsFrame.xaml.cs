using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace TALBERO.Data.View
{
    /// <summary>
    /// Форма для выбора обсерваций с каналами
    /// </summary>
    public partial class SelectObservationWithCanalsFrame : UserControl
    {
        /// <summary>
        /// Обработчик выбра обсервации
        /// </summary>
        public event RoutedEventHandler ItemChecked;
    
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectObservationWithCanalsFrame"/> class.
        /// </summary>
        public SelectObservationWithCanalsFrame()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called when [checked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnChecked(object sender, RoutedEventArgs e)
        {
            // Re-raises checkbox checks from observation and channel rows alike; the sender's
            // DataContext tells them apart.
            if (ItemChecked != null)
                ItemChecked(sender, e);
        }        
    }
}
