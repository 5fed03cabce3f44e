/*
 * A tree node that groups the templates of one file format. TemplatesViewModel fills its Templates
 * list and listens to IsSelectedChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace TALBERO.Tmpl.Templates.ViewModels
{
    public class TreeViewFormatTemplatesViewModel : INotifyPropertyChanged
    {
        public TreeViewFormatTemplatesViewModel(string format)
        {		
            Format = format;
        }

        /// <summary>
        /// Either a file format or the NoFormat label for templates that have none.
        /// </summary>
        public string Format { get; private set; }

        public event PropertyChangedEventHandler IsSelectedChanged;

        private IList<ParametersTemplateViewModel> templates = new List<ParametersTemplateViewModel>();
        public IList<ParametersTemplateViewModel> Templates { get { return templates; } }

        private bool isSelected;
        /// <summary>
        /// IsSelectedChanged fires only when the node becomes selected, so deselecting does not
        /// clear CurrentTemplate. PropertyChanged is raised on every set, even when the value is
        /// unchanged.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
                if (isSelected && IsSelectedChanged != null)
                {
                    IsSelectedChanged(this, new PropertyChangedEventArgs("IsSelected"));
                }
                RaisePropertyChanged("IsSelected");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
