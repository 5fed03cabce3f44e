/*
 * Edits a physical tensor as text. SetValue writes the TensorValue's ToString form into the
 * tensorValue control, and GetValue rebuilds a TensorValue from that text with TensorValue.Parse,
 * so the two must agree on the text format.
 */
namespace Components.WPF.Analytics
{
    using System;
    using System.Windows.Controls;

    using global::Analytics.Mathphysics;
    using Components.WPF.Physics;
    using Mathematics.LA;
    using global::Physics.Formatting;
    using global::Physics.Values;

    /// <summary>
    /// Interaction logic for a physical Tensor value editor
    /// </summary>
    public partial class PhysicalTensorValueEditor : BaseVariableValueEditor
    {
        public PhysicalTensorValueEditor()
        {
            InitializeComponent();
        }

        protected override Type GetEditingType()
        {
            return PhysicalTypes.PhysicalTensorType;
        }

        protected override void SetValue(object x)
        {
            TensorValue val = (TensorValue)x;
            tensorValue.StringValue = val.ToString();
            // The changed flag is set on every load, including loads from code.
            haschanged = true;
        }

        protected override object GetValue()
        {
            string textVector = tensorValue.StringValue;
            // Parse errors propagate unhandled to the caller.
            TensorValue val = TensorValue.Parse(textVector);
            return val;
        }
    }
}
