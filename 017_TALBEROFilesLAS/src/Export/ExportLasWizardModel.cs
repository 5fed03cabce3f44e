/*
 * Builds the LAS export wizard by adding one LAS template page, made from the same export process,
 * through AppendPages.
 */
using TALBERO.Writing;
using System.Collections.Generic;

namespace TALBERO.Files.LAS.Export
{
    public class ExportLasWizardModel : ExportDataWizardModel
    {

        public ExportLasWizardModel(ExportProcess process)
            : base(process)
        {
            List<ExportPageViewModel> pages = new List<ExportPageViewModel>();
            pages.Add(new LasTemplatePageViewModel(process));

            AppendPages(pages);
        }
    }

}
