/*
 * Icon kinds; None is first, so it is the default value.
 */
namespace TALBERO.Data.Resource
{
    public enum Iconkind
    {
        None,
        Canal2D,
        Canal1D,
        WaveSignal,
        Defectogram,
        Evolvent
    }
}
