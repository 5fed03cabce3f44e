/*
 * Generic view model base that keeps the object passed to its constructor in Data, which only this
 * class can set. The parameterless constructor leaves Data at its default.
 */
using System.Linq.Expressions;
using System.Windows.Threading;

namespace TALBERO.WPF.ViewModels
{
    public abstract class ViewModel<T> : ViewModel
    {
        protected ViewModel()
        { }
        protected ViewModel(T data)
        {
            Data = data;
        }

        public T Data
        {
            get;
            private set;
        }
    }
}
