using TALBERO.Base;
using TALBERO.WPF;
using TALBERO.WPF.ViewModels;

namespace TALBERO.Tmpl.Templates
{
    /// <summary>
    /// The values match the tab order in TemplateView's TabControl.
    /// </summary>
    public enum TemplatesDialogTabIndex
    {
        Canal2DParameters = 0,
        AdditionalParameters = 1,
        // Names the pages use: the 2-D channel kinds page opens the channels tab, the parameters
        // import and export pages the additional parameters tab.
        Export = Canal2DParameters,
        MakeTemplate = AdditionalParameters,
        SavedTemplates = AdditionalParameters,
    }
}
