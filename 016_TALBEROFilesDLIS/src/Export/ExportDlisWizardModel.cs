/*
 * Export wizard model for DLIS files; it appends a DLIS template page to the pages set up by the
 * base ExportDataWizardModel.
 */
using System.Collections.Generic;
using TALBERO.Writing;
using TALBERO.Base;

namespace TALBERO.Files.DLIS.Export
{
    public class ExportDlisWizardModel : ExportDataWizardModel
    {
        public ExportDlisWizardModel(TALBERO.Writing.ExportProcess process)
            : base(process)
        {
            System.Collections.Generic.List<ExportPageViewModel> pVms = new System.Collections.Generic.List<ExportPageViewModel>();
            pVms.Add(new DlisTemplatePageViewModel(process));
            this.AppendPages(pVms);
        }
    }
}
