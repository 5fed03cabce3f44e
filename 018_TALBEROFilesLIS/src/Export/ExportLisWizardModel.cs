/*
 * Builds the LIS export wizard from three pages appended in this order: canal mnemonics,
 * wave-signal mnemonics and template. Each page is built on the same export process, so all of
 * them work on one set of export data.
 */
using System.Collections.Generic;
using TALBERO.Base;
using TALBERO.Base.Algorithms;
using TALBERO.Writing;

namespace TALBERO.Files.LIS.Export
{
    public class ExportLisWizardModel : ExportDataWizardModel
    {
        public ExportLisWizardModel(ExportProcess process)
            : base(process)
        {
            var pages = new List<ExportPageViewModel>();
            pages.Add(new LisCanalMnemonicsPageViewModel(process));
            pages.Add(new LisWaveSignalMnemonicsPageViewModel(process));
            pages.Add(new LisTemplatePageViewModel(process));

            this.AppendPages(pages);
        }
    }
}
