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
    }
}
