/*
 * Holds one LAS curve: its mnemonic, units and description as a LasParameter, its samples in Data,
 * and a Selected flag that starts true.
 */
namespace TALBERO.Files.LAS
{
    public class LasCurve
    {
        readonly LasParameter description;

        public LasCurve(string name)
            : this(new LasParameter(name))
        {
        }

        public LasCurve(LasParameter description)
        {
            this.description = description;
            Selected = true;
        }

        public LasParameter Description
        {
            get { return description; }
        }
        
        public double[] Data { get; set; }
        public bool Selected { get; set; }
    }
}
