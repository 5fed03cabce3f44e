/*
 * Base window that registers itself with CommandRepository when created and sets its Language to
 * the current UI culture's IETF tag, which bindings use for formatting.
 */
using System.Globalization;
using System.Windows;
using TALBERO.WPF.CommandPattern;

namespace TALBERO.WPF.Views
{
    /// <summary>
    /// 窗体
    /// </summary>
    public class View : Window
    {
        public View()
        {
            CommandRepository.AddTarget(this);
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.IetfLanguageTag);
        }
    }
}
