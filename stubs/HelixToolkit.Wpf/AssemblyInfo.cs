// Stand-in for the HelixToolkit.Wpf 3-D library, which no package registry here serves.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://helix-toolkit.org/wpf", "HelixToolkit.Wpf")]
