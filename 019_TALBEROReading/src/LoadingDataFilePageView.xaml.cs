using System.Windows.Controls;

namespace TALBERO.Reading
{
	/// <summary>
	/// Логика взаимодействия для LoadingDataFilePageView.xaml
	/// </summary>
    public partial class LoadingDataFilePageView : UserControl
    {
        /// <summary>
        /// The wizard page shown while a data file is being loaded.
        /// </summary>
        public LoadingDataFilePageView()
        {
            InitializeComponent();
        }
    }
}
