using System.Windows;

// Default styles (PropertyGrid, TreeListViewItem, the ComponentResourceKey styles) are in
// Themes/Generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
