namespace TALBERO.Files.LIS.Export
{
    public partial class LisCanalMnemonicsPageView
    {

        /// <summary>
        /// The channels' mnemonics and units, one row each.
        /// </summary>
        public LisCanalMnemonicsPageView()
        {
            InitializeComponent();
        }

    }
}
