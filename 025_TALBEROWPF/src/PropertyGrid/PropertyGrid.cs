using System;
using System.Windows;
using System.Windows.Controls;
using TALBERO.Base;

namespace TALBERO.WPF.PropertyGrid
{
    /// <summary>
    /// Shows the properties of Instance, grouped by category, and edits them through
    /// Property.Value. An instance whose type has an ObjectPropertyWrapperBuilder is shown through
    /// its wrapper. The look is the default style in Themes/Generic.xaml.
    /// </summary>
    public class PropertyGrid : Control
    {
        public static readonly DependencyProperty InstanceProperty =
            DependencyProperty.Register("Instance", typeof(object), typeof(PropertyGrid),
                new FrameworkPropertyMetadata(null, OnInstanceChanged));

        private static readonly DependencyPropertyKey PropertiesPropertyKey =
            DependencyProperty.RegisterReadOnly("Properties", typeof(PropertyCollection), typeof(PropertyGrid),
                new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty PropertiesProperty = PropertiesPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey HeaderPropertyKey =
            DependencyProperty.RegisterReadOnly("Header", typeof(string), typeof(PropertyGrid),
                new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty HeaderProperty = HeaderPropertyKey.DependencyProperty;

        /// <summary>
        /// The wrapper this grid made for the current instance; it is disposed with the rows.
        /// </summary>
        private IDisposable ownWrapper;

        static PropertyGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGrid), new FrameworkPropertyMetadata(typeof(PropertyGrid)));
        }

        /// <summary>
        /// The object whose properties are shown; null shows nothing.
        /// </summary>
        public object Instance
        {
            get { return GetValue(InstanceProperty); }
            set { SetValue(InstanceProperty, value); }
        }

        /// <summary>
        /// The rows built for Instance: categories (PropertyCategory) and properties without a
        /// category (Property).
        /// </summary>
        public PropertyCollection Properties
        {
            get { return (PropertyCollection)GetValue(PropertiesProperty); }
        }

        /// <summary>
        /// The wrapper's Header, or the localized name of the instance's type.
        /// </summary>
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
        }

        private static void OnInstanceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PropertyGrid)d).Rebuild(e.NewValue);
        }

        private void Rebuild(object instance)
        {
            PropertyCollection oldProperties = Properties;
            SetValue(PropertiesPropertyKey, null);
            SetValue(HeaderPropertyKey, string.Empty);
            if (oldProperties != null)
                oldProperties.Dispose();
            if (ownWrapper != null)
            {
                ownWrapper.Dispose();
                ownWrapper = null;
            }

            if (instance == null)
                return;

            object shown = instance;
            var wrapper = instance as ObjectPropertyWrapper;
            if (wrapper == null)
            {
                wrapper = ObjectPropertyWrapper.CreateWrapper(instance) as ObjectPropertyWrapper;
                if (wrapper != null)
                {
                    ownWrapper = wrapper;
                    shown = wrapper;
                }
            }

            SetValue(HeaderPropertyKey, wrapper != null ? wrapper.Header : instance.GetType().GetLocalizedName());
            SetValue(PropertiesPropertyKey, new PropertyCollection(shown));
        }
    }
}
