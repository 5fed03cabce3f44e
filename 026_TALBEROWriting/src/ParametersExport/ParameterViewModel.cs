/*
 * Bindable row for one well-log parameter on the template page. It carries the source log, the
 * name, value, units and description, whether another log has a parameter of the same name, and
 * whether the parameter is checked for export. Checking it supplies a default mnemonic. It also
 * raises CheckedChanged or TableChanged alongside PropertyChanged so listeners can react to those
 * two edits in particular.
 */
using System;
using System.ComponentModel;
using TALBERO.Data;

namespace TALBERO.Writing.ParametersExport
{
    public class ParameterViewModel : INotifyPropertyChanged
    {
        private string table = String.Empty;
        private WellLog observation;
        /// <summary>
        /// TemplatePageViewModel sets this flag when two observations have parameters with the same
        /// Name.
        /// </summary>
        private bool isRepeted = false;

        public ParameterViewModel()
        {            
        }

        public WellLog Observation
        {
            get
            {
                return this.observation;
            }

            set
            {
                if (!ReferenceEquals(this.observation, value))
                {
                    this.observation = value;
                    RaisePropertyChanged("observation");
                }
            }
        }
        public string Name { get; set; }
        public string Value { get; set; }
        public string Units { get; set; }
        public string Description { get; set; }
                
        public bool IsRepeated
        {
            get
            {
                return isRepeted;
            }

            set
            {
                isRepeted = value;
            }
        }

        public event EventHandler CheckedChanged;
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                if (this.isChecked != value)
                {
                    this.isChecked = value;                    
                    RaisePropertyChanged("IsChecked");
                    
                    // A newly checked parameter gets its Name as mnemonic unless one was already
                    // entered. TransferData exports the parameter under its Mnemonic, so this
                    // keeps a checked row from exporting with a null or empty name.
                    if (value)
                    {                        
                        if (String.IsNullOrEmpty(this.Mnemonic))
                        {
                            this.Mnemonic = this.Name;
                        }
                    }

                    // CheckedChanged fires after PropertyChanged and after any default mnemonic
                    // has been set, so handlers see the final state.
                    if (CheckedChanged != null)
                    {
                        CheckedChanged(this, new EventArgs());
                    }
                }
            }
        }

        public event EventHandler TableChanged;
        public string Table
        {
            get
            {
                return table;
            }

            set
            {
                // The events fire only on an actual change, so assigning the same table again is
                // silent.
                if (this.table != value)
                {
                    this.table = value;
                    this.RaisePropertyChanged("Table");

                    if (TableChanged != null)
                    {
                        TableChanged(this, new EventArgs());
                    }
                }
            }
        }

        public string Mnemonic
        {
            get
            {
                return mnemonic;
            }

            set
            {
                if (this.mnemonic != value)
                {
                    this.mnemonic = value;
                    RaisePropertyChanged("Mnemonic");
                }
            }
        }

        private string mnemonic;
        
        private bool isChecked = false;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
