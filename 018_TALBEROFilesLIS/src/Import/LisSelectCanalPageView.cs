namespace TALBERO.Files.LIS.Import
{
    /// <summary>
    /// View of <see cref="LisSelectCanalViewModel"/>: the same tree of logical files and table of the
    /// selected node as <see cref="LisSelectDataPageView"/>, whose markup holds the channel table's
    /// template too.
    /// </summary>
    public class LisSelectCanalPageView : LisSelectDataPageView
    {
    }
}
