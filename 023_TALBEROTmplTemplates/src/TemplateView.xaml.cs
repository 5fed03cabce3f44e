/*
 * Code-behind for the template editor: exposes the tab control's selected index and adds a new
 * channel row on demand.
 */
using System.Windows;
using System.Windows.Controls;
using TALBERO.Tmpl.Templates.ViewModels;
using TALBERO.WPF.Controls.DataGridExtension;

namespace TALBERO.Tmpl.Templates
{
    public partial class TemplateView : UserControl
    {
        public TemplateView()
        {
            InitializeComponent();
        }

        #region Public

        public int TabSelectedIndex
        {
            get { return tabControl.SelectedIndex; }
            set { tabControl.SelectedIndex = value; }
        }

        #endregion

        #region Events

        /// <summary>
        /// First adds an empty channel view model to the bound template so the grid has a row for
        /// it. Then it opens that row's canal column cell for editing.
        /// </summary>
        private void OnAddCanalClick(object sender, RoutedEventArgs e)
        {
            var template = DataContext as ParametersTemplateViewModel;
            var canalParam = new Canal2DParameterViewModel();
            template.Canal2DParameters.Add(canalParam);

            DataGridAttachExt.EditCell(mnemonicsDataGrid, canalParam, canalColumn);
        }

        #endregion
    }
}
