/*
 * Chooses which channels ObservationViewModel lists; Observations has no case there and yields
 * none.
 */
namespace TALBERO.Data.View
{
    public enum ObservationViewModelShowItem
    {
        All,        
        Observations,       
        Curves,         
        Canal2D
    }
}
