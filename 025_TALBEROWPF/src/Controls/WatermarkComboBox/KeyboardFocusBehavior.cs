/*
 * Provides an attached boolean IsFocused that moves keyboard focus to an element when it is set to
 * true. If the element is not yet loaded, it waits for the element's Loaded event, so XAML can
 * request focus before the element is shown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TALBERO.WPF.Controls.WatermarkComboBox
{
    public static class KeyboardFocusBehavior
    {
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool), typeof(KeyboardFocusBehavior), new UIPropertyMetadata(false, OnIsFocusedChanged));

        public static bool GetIsFocused(UIElement obj)
        {
            return (bool)obj.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(UIElement obj, bool value)
        {
            obj.SetValue(IsFocusedProperty, value);
        }

        static void OnIsFocusedChanged(System.Windows.DependencyObject o, System.Windows.DependencyPropertyChangedEventArgs args)
        {
            bool newValue = (bool)args.NewValue;

            // Only a change to true does anything. The callback runs only when the value changes,
            // so the value must go back to false before setting true again can refocus.
            if (newValue)
            {
                // This cast throws for a UIElement that is not a FrameworkElement, because
                // IsLoaded and Loaded are read from FrameworkElement.
                var element = (FrameworkElement)o;

                if (element.IsLoaded)
                {
                    Keyboard.Focus(element);
                }
                else
                {
                    element.Loaded += (sender, e) => Keyboard.Focus(element);
                }
            }
        }
    }
}
