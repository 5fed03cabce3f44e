/*
 * View model that steps through a list of export pages for one ExportProcess. Its constructor
 * seeds the list with the data-selection page, and subclasses can add more through AppendPages.
 * Setting CurrentPage is the handover point between pages. The outgoing page writes its values
 * into the process through TransferData, then the incoming page builds its state through
 * Initialize. OnNext moves the selection forward and sets it to null after the last page, which
 * the window reads as completion. Errors reported to the view come from whichever page is current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using System.Linq.Expressions;
using TALBERO.WPF.ViewModels;

namespace TALBERO.Writing
{
    public class ExportDataWizardModel : ViewModel
    {
        private ExportPageViewModel currentPage;

        protected override void UnsubscribeEvents()
        {
        }

        private readonly List<ExportPageViewModel> pages = new List<ExportPageViewModel>();

        public ExportDataWizardModel()
        {
            NextCommand = new DelegateCommand(OnNext);
        }

        public ExportDataWizardModel(ExportProcess process)
        {
            Title = process.ProcessName;

            NextCommand = new DelegateCommand(OnNext);

            pages.Add(new SelectExportDataPageViewModel(process));            

            // Assigning here runs Initialize on the first page, because the field is still null
            // and no TransferData call happens.
            CurrentPage = pages.First();
        }

        public string Title { get; private set; }
                
        public ExportPageViewModel CurrentPage
        {
            get
            {
                return currentPage;
            }

            set
            {
                if (currentPage != value)
                {
                    // The old page must hand its data to the process before the new page
                    // initializes, because later pages read what earlier ones stored there.
                    if (currentPage != null)
                    {
                        currentPage.TransferData();
                    }

                    currentPage = value;

                    if (currentPage != null)
                    {
                        currentPage.Initialize();
                    }

                    RaisePropertyChanged(() => CurrentPage);
                }
            }
        }

        protected void AppendPages(IEnumerable<ExportPageViewModel> additionPages)
        {
            this.pages.AddRange(additionPages);
        }

        protected override string OnGetError()
        {
            // Validation follows the visible page, so the wizard's error is the current page's
            // error.
            if (CurrentPage != null)
            {
                return CurrentPage.Error;
            }
            
            return base.OnGetError();
        }

        public DelegateCommand NextCommand { get; private set; }

        private void OnNext()
        {            
            // If CurrentPage is not in the list, IndexOf gives -1 and index becomes 0, the same as
            // starting from no page.
            var index = 0;
            if (this.CurrentPage != null)
            {
                index = pages.IndexOf(this.CurrentPage) + 1;
            }

            // For example, with one page and that page current, index is 1, which is not below
            // Count 1, so CurrentPage becomes null.
            if (index < pages.Count)
            {
                CurrentPage = pages[index];
                if (!CurrentPage.CanShow)
                {
                    // A page that cannot show is skipped by advancing again recursively, and this
                    // may run past the end to null.
                    NextCommand.Execute();
                }
            }
            else
            {
                CurrentPage = null;
            }
        }
    }
}
