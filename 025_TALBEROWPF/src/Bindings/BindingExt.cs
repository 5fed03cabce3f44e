using System.Windows.Data;

namespace TALBERO.WPF.Bindings
{
    /// <summary>
    /// Base of the program's markup bindings (DepthBinding, DepthIntervalBinding,
    /// DepthNullableBinding): a Binding that reports its validation errors through
    /// Validation.Error, so a view can collect them.
    /// </summary>
    public class BindingExt : Binding
    {
        public BindingExt()
        {
            NotifyOnValidationError = true;
        }

        public BindingExt(string path)
            : base(path)
        {
            NotifyOnValidationError = true;
        }
    }
}
