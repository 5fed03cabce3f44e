using TALBERO.Base;
using System.ComponentModel;

namespace TALBERO.Data
{
    /// <summary>
    /// Named value that reports changes to its Value through INotifyPropertyChanged.
    /// </summary>
    public interface IParameter<TValue> : IName, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        TValue Value { get; set; }
    }
}
