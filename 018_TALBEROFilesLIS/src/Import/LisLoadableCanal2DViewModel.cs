/*
 * Wraps one DataSpec for a channel-kind picker, reading its mnemonics and sample count straight
 * from the spec and writing each change of the selected kind back into it.
 */
using TALBERO.Data;
using TALBERO.Data.View;

namespace TALBERO.Files.LIS.Import
{
    internal class LisLoadableCanal2DViewModel : SelectCanalKindViewModel
    {
        private DataSpec dataSpec;

        internal LisLoadableCanal2DViewModel(DataSpec dataSpec)
        {
            this.dataSpec = dataSpec;
        }

        public string Mnemonics
        {
            get { return dataSpec.Mnemonics; }
        }

        public int SampleCount
        {
            get { return dataSpec.Count; }
        }

        protected override void OnCanalKindChanged()
        {
            if (CanalKind != null)
            {
                // The spec stores the inner CanalKind of the selected item, not the item itself.
                dataSpec.CanalKind = base.CanalKind.CanalKind;
            }
            else
            {
                // A cleared selection clears the spec's kind too, so the spec does not keep the
                // previous kind.
                dataSpec.CanalKind = null;
            }
        }
    }
}
