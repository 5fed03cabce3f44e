/*
 * Wraps a Channel for display in lists and headers. It exposes the channel name, its depth
 * interval as text, whether it is 2D, and an optional extra header line. The constructor
 * subscribes to the channel's PropertyChanged, and UnsubscribeEvents detaches that handler. A
 * change to the channel's Name or DepthInterval is re-raised as a change to this model's Name or
 * DepthIntervalText.
 */
using TALBERO.WPF.ViewModels;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.ComponentModel;

namespace TALBERO.Data.View
{
    public class CanalViewModel : SelectedObjectViewModel
    {
        #region Private members

        /// <summary>
        /// Дополнительный текст заголовка
        /// </summary>
        private string additionalHeaderText;

        #endregion

        protected override void UnsubscribeEvents()
        {
            if (Data != null)
            {
                Data.PropertyChanged -= OnCanalPropertyChanged;
            }
        }

        /// <summary>
        /// The channel must not be null, since its PropertyChanged event is dereferenced right
        /// away. Data can be set only here, so the handler is always removed from the same object
        /// it was added to.
        /// </summary>
        public CanalViewModel(Channel canal)
        {
            Data = canal;
            Data.PropertyChanged += OnCanalPropertyChanged;
        }

        private void OnCanalPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // Property names are taken from expressions, not string literals. Any other channel
            // property change is ignored.
            if (e.PropertyName == Base.PropertyExpression.GetName<string>(() => Data.Name))
            {
                RaisePropertyChanged(() => Name);
            }
            else if (e.PropertyName == Base.PropertyExpression.GetName<DepthInterval>(() => Data.DepthInterval))
            {
                RaisePropertyChanged(() => DepthIntervalText);
            }
        }

        #region Public Properties
       
        /// <summary>
        /// Название канала
        /// </summary>
        public string Name
        {
            get
            {
                return Data.Name;
            }
        }

        /// <summary>
        /// Выводит диапозон канала
        /// </summary>
        public string DepthIntervalText
        {
            get
            {
                // Produces a leading space and parentheses, so interval text T becomes " (T)",
                // ready to append after the name.
                return " (" + Data.DepthInterval.ToString() + ")";
            }
        }

        /// <summary>
        /// Является ли 2D
        /// </summary>
        public bool Is2D
        {
            get
            {
                // The result never changes for a given instance, because Data is fixed; that is
                // why no notification is raised for it.
                return Data is Channel2D;
            }
        }

        public Channel Data { get; private set; }

        /// <summary>
        /// Доп. строка заголовка канала
        /// </summary>
        public string AdditionalHeaderText
        {
            get { return additionalHeaderText; }
            set
            {
                // Assigning the same value again does not raise a change notification.
                if (additionalHeaderText != value)
                {
                    additionalHeaderText = value;
                    RaisePropertyChanged(() => AdditionalHeaderText);
                }
            }
        }

        #endregion

        #region Overrided Methods

        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override string ToString()
        {
            // Controls that display items through ToString show the channel name.
            return Name;
        }

        #endregion
    }
}
