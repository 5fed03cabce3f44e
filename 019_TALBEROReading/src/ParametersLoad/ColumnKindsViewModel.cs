/*
 * Builds one shared static list of column-kind choices for the header combo boxes, each with a
 * localized label and an icon loaded from an assembly resource. TableColumn calls Init from its
 * constructor and exposes Items as HeaderComboItems.
 */
using System.Collections.Generic;

namespace TALBERO.Reading.ParametersLoad
{
  public class ColumnKindsViewModelItem
  {
    public ColumnKindsViewModelItem(string text, string uri)
    {
      Icon = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(uri,System.UriKind.Relative));
      ItemName = text;
    }
    public string ItemName { get; private set; }
    public System.Windows.Media.Imaging.BitmapImage Icon { get; private set; }
  }

  public static class ColumnKindsViewModel
  {
    public static System.Collections.Generic.IList<ColumnKindsViewModelItem> Items
    {
      get { return items; }
    }

    public static void Init()
    {
      // Every TableColumn calls Init, so this empty check keeps the list at five entries instead
      // of growing with each column.
      if (items.Count == 0)
      {
        ColumnKindsViewModelItem none = new ColumnKindsViewModelItem(
          ParametersLoadResource.None, "/TALBERO.Reading;component/Images/none.png");
        ColumnKindsViewModelItem id = new ColumnKindsViewModelItem(
          ParametersLoadResource.Mnemonic, "/TALBERO.Reading;component/Images/ID.ico");
        ColumnKindsViewModelItem value = new ColumnKindsViewModelItem(
          ParametersLoadResource.Value, "/TALBERO.Reading;component/Images/value.png");
        ColumnKindsViewModelItem unit = new ColumnKindsViewModelItem(
          ParametersLoadResource.Units, "/TALBERO.Reading;component/Images/Units.ico");
        ColumnKindsViewModelItem description = new ColumnKindsViewModelItem(
          ParametersLoadResource.Description, "/TALBERO.Reading;component/Images/Description.png");

        // The order must match the ColumnKind values None=0, ID=1, Value=2, Units=3,
        // Description=4, because IndexColumnKind uses the enum value as the combo index; for
        // example, index 2 selects the value item.
        items.Add(none);
        items.Add(id);
        items.Add(value);
        items.Add(unit);
        items.Add(description);
      }
    }
    static IList<ColumnKindsViewModelItem> items = new List<ColumnKindsViewModelItem>();
  }
}
