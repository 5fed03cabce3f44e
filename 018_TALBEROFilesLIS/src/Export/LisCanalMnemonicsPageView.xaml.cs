namespace TALBERO.Files.LIS.Export
{
    public partial class LisCanalMnemonicsPageView
    {

        /// <summary>
        /// Empty page view; the grid in its markup holds no controls.
        /// </summary>
        public LisCanalMnemonicsPageView()
        {
            InitializeComponent();
        }

    }
}
