/*
 * One property-grid row. It pairs the descriptor the grid was given (the wrapper) with the
 * descriptor actually read and written (the source). When the instance is an ObjectPropertyWrapper
 * and the descriptor carries WrapperAttribute, the source is the wrapped Instance's property with
 * the same or the named name. Otherwise the source and the wrapper are the same. The constructor
 * subscribes to value changes, wrapper visibility and read-only changes, and
 * INotifyPropertyChanged, turning each into change notifications for Value, IsVisible or
 * IsReadOnly. Dispose removes these subscriptions. Writing Value converts the value, validates it
 * against the wrapper descriptor's attributes, and only then sets it on the source.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Controls;
using System.Reflection;
using System.Windows;
using System.Linq.Expressions;
using TALBERO.Base;
using System.ComponentModel.DataAnnotations;
using TALBERO.WPF.Validators;
using ValidationResult = System.Windows.Controls.ValidationResult;

namespace TALBERO.WPF.PropertyGrid
{
    public class Property : Item, IDisposable
    {
        /// <summary>
        /// The source pair holds the real value. The wrapper pair supplies the name, type,
        /// category, description, template, converter and validators.
        /// </summary>
        private object sourceInstance;
        private PropertyDescriptor sourceProperty;
        private object wrapperInstance;
        private PropertyDescriptor wrapperProperty;
        private bool isReadOnly = false;
        private bool isVisible = true;

        public Property(object instance, PropertyDescriptor property)
        {
            wrapperInstance = instance;
            wrapperProperty = property;
            // Starts from the descriptor's flag. For a wrapper instance it is replaced below by
            // the wrapper's own answer.
            isReadOnly = wrapperProperty.IsReadOnly;

            ObjectPropertyWrapper wrapper = instance as ObjectPropertyWrapper;

            if (wrapper != null && property.Attributes[typeof(WrapperAttribute)] != null)
            {
                sourceInstance = wrapper.Instance;
                string propertyName = (property.Attributes[typeof(WrapperAttribute)] as WrapperAttribute).WrapperName;
                // An empty WrapperName means the wrapped property has the same name. Example:
                // wrapper property "Radius" is looked up as "Radius" on the wrapped instance,
                // case-sensitively.
                if (string.IsNullOrEmpty(propertyName))
                    propertyName = property.Name;

                sourceProperty = TypeDescriptor.GetProperties(sourceInstance).Find(propertyName,
                                                                      false);
            }
            else
            {
                sourceInstance = instance;
                sourceProperty = property;
            }

            // Catches values set through the source descriptor, even when the source does not
            // implement INotifyPropertyChanged.
            this.sourceProperty.AddValueChanged(this.sourceInstance, new EventHandler(instance_PropertyChanged));

             if (wrapper != null)
            {
                // The wrapper decides visibility and read-only state per property. Later changes
                // arrive through its two events, which are filtered by property name.
                this.IsVisible = wrapper.IsVisibleProperty(property);

                wrapper.PropertyVisibleChanged += new EventHandler<PropertyChangedEventArgs>(OnPropertyVisibleChanged);

                this.IsReadOnly = wrapper.IsReadOnlyProperty(property);

                wrapper.PropertyReadOnlyChanged += new EventHandler<PropertyChangedEventArgs>(OnPropertyReadOnlyChanged);
            }

            if (wrapper != null)
            {
                // Both the wrapper's and the source's change events go to OnPropertyChanged, which
                // keeps only this row's names.
                wrapper.PropertyChanged += OnPropertyChanged;
            }

            if (this.sourceInstance is INotifyPropertyChanged)
            {
                (this.sourceInstance as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
        }

        internal object WrapperInstance
        {
            get { return wrapperInstance; }
        }

        /// <summary>
        /// A ConverterAttribute on the wrapper descriptor transforms the raw source value for
        /// display. Without one, the raw value is returned.
        /// </summary>
        public object Value
        {
            get
            {
                ConverterAttribute converter = GetConverter();
                if (converter!=null)
                {
                    return converter.Convert(sourceProperty.GetValue(sourceInstance));
                }

                return sourceProperty.GetValue(sourceInstance);
            }
            // Order of steps: apply the attribute converter, or else a TypeConverter when the
            // value is null or not directly assignable. Then skip equal values, fall back to
            // Convert.ChangeType, validate, and set. Conversion and validation failures throw
            // InvalidOperationException.
            set
            {
                object propValue = this.sourceProperty.GetValue(this.sourceInstance);

                ConverterAttribute converter = GetConverter();

                object newValue = value;

                if (converter != null)
                {
                    newValue = converter.ConvertBack(value);
                }
                else if (newValue == null || !CanCastType(newValue))
                {
                    // The TypeConverter is looked up for the wrapper's PropertyType. Example: a
                    // string "5" for an int property goes through the Int32 converter. It is used
                    // only for null or for source types it reports it can convert from.
                    TypeConverter converter2 = TypeDescriptor.GetConverter(PropertyType);

                    if (converter2 != null)
                    {
                        if (value == null || converter2.CanConvertFrom(value.GetType()))
                        {
                            newValue = converter2.ConvertFrom(value);
                        }
                    }
                }

                // An unchanged value is neither validated nor written again. A null value always
                // continues.
                if (newValue != null && newValue.Equals(propValue))
                    return;

                if (newValue != null && !CanCastType(newValue))
                {
                    try
                    {
                        // Converts with the current culture. Any failure is replaced by the
                        // resource's incorrect-value message.
                        newValue = Convert.ChangeType(newValue, PropertyType, System.Globalization.CultureInfo.CurrentCulture);
                    }
                    catch (Exception)
                    {
                        throw new InvalidOperationException(PropertyGridResource.IncorrectValue);
                    }
                }

                ValidationResult result = ValidateValue(newValue);

                if (!result.IsValid)
                {
                        throw new InvalidOperationException(result.ErrorContent.ToString());
                }

                this.sourceProperty.SetValue(this.sourceInstance, newValue);
            }
        }

        /// <summary>
        /// Only called with non-null values, because both callers check for null first. Returns
        /// true for the exact type, a subclass, an interface the value implements (matched by
        /// name), or the underlying type of a Nullable. Example: an int value with PropertyType
        /// int? returns true.
        /// </summary>
        private bool CanCastType(object value)
        {
            Type valueType = value.GetType();

            if (valueType.IsValueType && Nullable.GetUnderlyingType(PropertyType) == valueType)
                return true;

            return valueType == PropertyType
                || valueType.IsSubclassOf(PropertyType)
                || (PropertyType.IsInterface && valueType.GetInterface(PropertyType.Name) == PropertyType);
        }

        public string Name
        {
            get { return wrapperProperty.DisplayName; }
        }

        public bool IsWritable
        {
            get { return !this.IsReadOnly; }
        }

        /// <summary>
        /// The setter raises notifications for both IsReadOnly and IsWritable, because IsWritable
        /// is derived from it. Setting the same value raises nothing.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
            set
            {
                if (value != isReadOnly)
                {
                    this.isReadOnly = value;
                    this.RaisePropertyChanged(() => this.IsReadOnly);
                    this.RaisePropertyChanged(() => this.IsWritable);
                }
            }
        }

        public bool IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                if (value != isVisible)
                {
                    isVisible = value;
                    this.RaisePropertyChanged(() => this.IsVisible);
                }
            }
        }

        /// <summary>
        /// Comes from the wrapper descriptor, so conversions target the type the grid shows even
        /// when the source property's type differs.
        /// </summary>
        public Type PropertyType
        {
            get
            {
                return wrapperProperty.PropertyType;
            }
        }

        /// <summary>
        /// Only a CategoryPropertyAttribute makes the category show. Otherwise the result is empty
        /// rather than the descriptor's default category.
        /// </summary>
        public string Category
        {
            get
            {
                if (wrapperProperty.Attributes[typeof(CategoryPropertyAttribute)] != null)
                    return wrapperProperty.Category;

                return string.Empty;
            }
        }

        /// <summary>
        /// Falls back to the display name when no description is set.
        /// </summary>
        public string Description
        {
            get
            {
                string desc = wrapperProperty.Description;
                if (string.IsNullOrEmpty(desc))
                    return this.Name;
                else
                    return desc;
            }
        }

        void instance_PropertyChanged(object sender, EventArgs e)
        {
            this.RaisePropertyChanged(() => this.Value);
        }

        /// <summary>
        /// Reacts only to this row's wrapper property name and re-queries the wrapper for the
        /// current state.
        /// </summary>
        void OnPropertyVisibleChanged(object sender, PropertyChangedEventArgs e)
        {
            if (wrapperProperty.Name == e.PropertyName)
            {
                this.IsVisible = (sender as  ObjectPropertyWrapper).IsVisibleProperty(wrapperProperty);
            }
        }

        void OnPropertyReadOnlyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (wrapperProperty.Name == e.PropertyName)
            {
                this.IsReadOnly = (sender as ObjectPropertyWrapper).IsReadOnlyProperty(wrapperProperty);
            }
        }

        /// <summary>
        /// Matches either name because the wrapped property's name may differ from the wrapper's.
        /// </summary>
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == this.sourceProperty.Name
                || e.PropertyName == this.wrapperProperty.Name)
            {
                {
                    this.RaisePropertyChanged(() => this.Value);
                }
            }
        }

        /// <summary>
        /// Returns an empty string when the wrapper descriptor has no TemplateAttribute.
        /// </summary>
        internal string GetTemplate()
        {
            TemplateAttribute templAttribute = wrapperProperty.Attributes[typeof(TemplateAttribute)] as TemplateAttribute;
            if (templAttribute == null)
                return string.Empty;
            return templAttribute.Template;
        }

        /// <summary>
        /// Checks the attributes in order. The first failure from either a ValidatorAttribute or a
        /// DataAnnotations ValidationAttribute is returned. The latter's message is formatted with
        /// an empty field name.
        /// </summary>
        private ValidationResult ValidateValue(object newValue)
        {
            ValidationResult result = ValidationResult.ValidResult;

            foreach (Attribute attr in wrapperProperty.Attributes)
            {
                ValidatorAttribute validatorAttribute = attr as ValidatorAttribute;
                if (validatorAttribute != null)
                {
                    result = validatorAttribute.Validate(newValue);
                    if (!result.IsValid)
                        return result;
                }

                ValidationAttribute validationAttribute = attr as ValidationAttribute;
                if (validationAttribute != null
                    && !validationAttribute.IsValid(newValue))
                {
                    return new ValidationResult(false, validationAttribute.FormatErrorMessage(string.Empty));
                }
            }

            return result;
        }

        private ConverterAttribute GetConverter()
        {
            return wrapperProperty.Attributes[typeof(ConverterAttribute)] as ConverterAttribute;
        }

        /// <summary>
        /// Unsubscribes only when disposing and not yet disposed. A newly built EventHandler
        /// removes the earlier one because delegates with the same target and method compare equal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                if (disposing)
                {
                    this.sourceProperty.RemoveValueChanged(this.sourceInstance, new EventHandler(instance_PropertyChanged));

                    ObjectPropertyWrapper wrapper = this.wrapperInstance as ObjectPropertyWrapper;
                    if (wrapper != null)
                    {
                        wrapper.PropertyVisibleChanged -= new EventHandler<PropertyChangedEventArgs>(OnPropertyVisibleChanged);
                        wrapper.PropertyReadOnlyChanged -= new EventHandler<PropertyChangedEventArgs>(OnPropertyReadOnlyChanged);
                        wrapper.PropertyChanged -= OnPropertyChanged;
                    }

                    if (this.sourceInstance is INotifyPropertyChanged)
                    {
                        (this.sourceInstance as INotifyPropertyChanged).PropertyChanged -= OnPropertyChanged;
                    }
                }
            }

            base.Dispose(disposing);
        }
    }
}
