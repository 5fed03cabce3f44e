using System.Collections;

using TALBERO.Base;

namespace TALBERO.WPF.PropertyGrid
{
/// <summary>
/// Supplies values for a object selection interface.
/// </summary>
public class ObjectProvider : NotificationObject
{
    private IEnumerable values;
    private object selectedValue;

    /// <summary>
    /// Gets or sets the list of available values.
    /// </summary>
    public IEnumerable Values
    {
        get
        {
            return this.values;
        }

        set
        {
            // This is a reference comparison: only a different collection instance raises a
            // change. Changes inside the same collection raise nothing.
            if( value != this.values )
            {
                this.values = value;
                this.RaisePropertyChanged( () => this.Values );
            }
        }
    }

    /// <summary>
    /// Gets or sets the current object value.
    /// </summary>
    public object Value
    {
        get
        {
            return this.selectedValue;
        }

        set
        {
            // The != comparison on object uses references, so assigning an equal but separately
            // boxed value still raises PropertyChanged.
            if( value != this.selectedValue )
            {
                this.selectedValue = value;
                this.RaisePropertyChanged( () => this.Value );
            }
        }
    }

    /// <summary>
    /// Gets or sets the name or path of the property that is displayed for each item.
    /// </summary>
    public string DisplayMemberPath { get; set; }
}

}
