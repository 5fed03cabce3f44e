using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TALBERO.WPF.Messages
{
    /// <summary>
    /// Message boxes of the program, owned by the active window when there is one, and the check of
    /// a window's binding validation errors.
    /// </summary>
    public static class MessageBoxExt
    {
        public static void ShowError(string message)
        {
            ShowError(message, MessagesResources.ExceptionTitle);
        }

        public static void ShowError(string message, string title)
        {
            Show(message, title, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static void ShowWarning(string message)
        {
            Show(message, MessagesResources.ExceptionTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// Looks for a binding validation error on the element and everything below it in the
        /// visual tree. With none it returns true. Otherwise it shows the first error (titled with
        /// the window's title when the element is a window), focuses the element in error and
        /// returns false.
        /// </summary>
        public static bool ShowValidateMessage(this DependencyObject element)
        {
            DependencyObject invalid = FindInvalid(element);
            if (invalid == null)
                return true;

            ValidationError error = Validation.GetErrors(invalid).FirstOrDefault();
            string message = error != null && error.ErrorContent != null ? error.ErrorContent.ToString() : string.Empty;

            var window = element as Window;
            ShowError(message, window != null ? window.Title : MessagesResources.ExceptionTitle);

            var input = invalid as UIElement;
            if (input != null)
                input.Focus();

            return false;
        }

        private static DependencyObject FindInvalid(DependencyObject element)
        {
            if (element == null)
                return null;

            if (Validation.GetHasError(element))
                return element;

            if (!(element is Visual) && !(element is System.Windows.Media.Media3D.Visual3D))
                return null;

            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
            {
                DependencyObject invalid = FindInvalid(VisualTreeHelper.GetChild(element, i));
                if (invalid != null)
                    return invalid;
            }
            return null;
        }

        private static MessageBoxResult Show(string message, string title, MessageBoxButton button, MessageBoxImage image)
        {
            Window owner = GetActiveWindow();
            if (owner != null)
                return MessageBox.Show(owner, message, title, button, image);

            return MessageBox.Show(message, title, button, image);
        }

        /// <summary>
        /// The active window of the application, when called on its thread; null otherwise.
        /// </summary>
        private static Window GetActiveWindow()
        {
            Application application = Application.Current;
            if (application == null || !application.Dispatcher.CheckAccess())
                return null;

            return application.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
        }
    }
}
