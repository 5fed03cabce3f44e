/*
 * Holds one LAS parameter's mnemonic, units, data and description as strings; the constructor sets
 * all but the mnemonic to empty.
 */
namespace TALBERO.Files.LAS
{
    public class LasParameter
    {
        public LasParameter(string mnemonic)
        {
            Mnemonics = mnemonic;
            Data = "";
            Units = "";
            Description = "";
        }

        public string Mnemonics { get; set; }
        public string Units { get; set; }
        public string Data { get; set; }
        public string Description { get; set; }
    }
}
