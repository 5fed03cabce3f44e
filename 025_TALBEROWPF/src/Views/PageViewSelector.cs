using System;
using System.Windows;
using System.Windows.Controls;

namespace TALBERO.WPF.Views
{
    /// <summary>
    /// Finds the view of a wizard page view model by name, so that a format's pages need no
    /// template of their own: for XxxViewModel it takes the UserControl XxxView, or else
    /// XxxPageView, from the view model's own namespace and assembly, and failing that does the same
    /// for each base class (a format's page without a view shows its base page's view).
    /// </summary>
    public class PageViewSelector : DataTemplateSelector
    {
        /// <summary>
        /// Null when no view is found, so the content presenter falls back to an implicit
        /// DataTemplate. A new template each time gives each new page a new view, which the views'
        /// code-behind expects.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            for (Type type = item == null ? null : item.GetType(); type != null; type = type.BaseType)
            {
                if (!type.Name.EndsWith("ViewModel", StringComparison.Ordinal))
                    continue;
                string viewName = type.FullName.Substring(0, type.FullName.Length - "Model".Length);
                Type viewType = type.Assembly.GetType(viewName)
                    ?? type.Assembly.GetType(viewName.Substring(0, viewName.Length - "View".Length) + "PageView");
                if (viewType != null && typeof(UserControl).IsAssignableFrom(viewType))
                    return new DataTemplate { VisualTree = new FrameworkElementFactory(viewType) };
            }
            return null;
        }
    }
}
