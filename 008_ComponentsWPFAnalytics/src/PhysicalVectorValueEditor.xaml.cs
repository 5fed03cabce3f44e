/*
 * Edits a physical vector as text. SetValue writes the VectorValue's ToString form into the
 * vectorValue control, and GetValue rebuilds a VectorValue from that text with VectorValue.Parse,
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
    /// Interaction logic for a physical vector value editor
    /// </summary>
    public partial class PhysicalVectorValueEditor : BaseVariableValueEditor
    {
        public PhysicalVectorValueEditor()
        {
            InitializeComponent();
        }

        protected override Type GetEditingType()
        {
            return PhysicalTypes.PhysicalVectorType;
        }

        protected override void SetValue(object x)
        {
            VectorValue val = (VectorValue)x;
            vectorValue.StringValue = val.ToString();
            // The changed flag is set on every load, including loads from code.
            haschanged = true;
        }

        protected override object GetValue()
        {
            string textVector = vectorValue.StringValue;
            // Parse errors propagate unhandled to the caller.
            VectorValue val = VectorValue.Parse(textVector);
            return val;
        }
    }
}
