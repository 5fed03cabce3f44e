// Stand-in for the Infralution.Localization.Wpf library, which no package registry here serves:
// only the member this program calls.
using System.Globalization;
using System.Threading;

namespace Infralution.Localization.Wpf
{
    /// <summary>
    /// Holds the culture the program's user interface is shown in.
    /// </summary>
    public static class CultureManager
    {
        private static CultureInfo uiCulture;

        /// <summary>
        /// The user interface culture: the current thread's until one is set. Setting it makes it the
        /// current thread's UI culture.
        /// </summary>
        public static CultureInfo UICulture
        {
            get { return uiCulture ?? Thread.CurrentThread.CurrentUICulture; }
            set
            {
                uiCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
            }
        }
    }
}
