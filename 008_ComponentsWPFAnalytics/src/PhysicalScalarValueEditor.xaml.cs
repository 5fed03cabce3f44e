/*
 * Lets the user edit a physical scalar as text. SetValue casts the incoming object to ScalarValue
 * and writes its ToString form into the scalarValue control. GetValue parses that control's text
 * back with ScalarValue.Parse. The static constructor attaches ScalarTypeConverter to the scalar
 * type once, before the first editor is built.
 */
namespace Components.WPF.Analytics
{
    using System;
    using System.ComponentModel;
    using System.Windows.Controls;

    using global::Physics.Values;
    using global::Physics.Units;
    using global::Analytics.Mathphysics;
    using Components.WPF.Physics;
    using Components.WPF.Analytics;

    /// <summary>
    /// Interaction logic for a physical scalar value editor
    /// </summary>
    public partial class PhysicalScalarValueEditor : BaseVariableValueEditor
    {
        static PhysicalScalarValueEditor()
        {
            // Attaching the converter through TypeDescriptor makes component-model lookups on the
            // scalar type return ScalarTypeConverter without the type declaring it.
            TypeDescriptor.AddAttributes(PhysicalTypes.PhysicalScalarType, new TypeConverterAttribute(typeof(ScalarTypeConverter)));
            AssemblyManager.Register();
        }

        public PhysicalScalarValueEditor()
        {
            InitializeComponent();
        }

        protected override Type GetEditingType()
        {
            return PhysicalTypes.PhysicalScalarType;
        }

        protected override void SetValue(object x)
        {
            ScalarValue val = (ScalarValue)x;
            scalarValue.StringValue = val.ToString();
            // Loading a value from code also sets the changed flag.
            haschanged = true;
        }

        protected override object GetValue()
        {
            string textScalar = scalarValue.StringValue;
            // A parse failure is not caught here, so it reaches the caller instead of yielding a
            // default value.
            ScalarValue val = ScalarValue.Parse(textScalar);
            return val;
        }
    }
}
