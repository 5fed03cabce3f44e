/*
 * Code-behind for a dialog that only loads its XAML-defined layout on construction.
 */
using System.Windows;
using System.Windows.Controls;
using TALBERO.WPF.Views;
using TALBERO.WPF.ViewModels;

namespace TALBERO.Data.View {
    /// <summary>
    /// Декларирует класс SelectCanalsInObservationSetDialog
    /// </summary>
    public partial class SelectCanalsInObservationSetDialog : Dialog {
        /// <summary>
        /// Конструктор
        /// </summary>
        public SelectCanalsInObservationSetDialog() {
            // Builds the controls declared in XAML.
            InitializeComponent();
        }
    }
}
