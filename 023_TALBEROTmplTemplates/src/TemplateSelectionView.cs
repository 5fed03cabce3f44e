namespace TALBERO.Tmpl.Templates
{
    using System.Windows.Controls;

    /// <summary>
    /// Представление списка доступных шаблонов
    /// </summary>
    public partial class TemplateSelectionView : UserControl
    {
        /// <summary>
        /// Конструктор 
        /// </summary>
        public TemplateSelectionView()
        {
            // This loads the layout from the XAML: the template list, then the Apply and Save
            // buttons.
            InitializeComponent();
        }
    }
}
