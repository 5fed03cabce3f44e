using System.Windows.Controls;

namespace TALBERO.Reading
{
    /// <summary>
    /// Логика взаимодействия для FormatDetectionPageView.xaml
    ///
    /// Страница мастера загрузки данных. Здесь
    /// отображается список соответствия файл данных - формат.
    /// 
    ///</summary>
    public partial class FormatDetectionPageView : UserControl
    {
        /// <summary>
        /// The wizard page that lists each data file with its detected format.
        /// </summary>
        public FormatDetectionPageView()
        {
            InitializeComponent();
        }
    }
}
