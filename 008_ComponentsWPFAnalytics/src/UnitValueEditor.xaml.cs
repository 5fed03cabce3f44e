/*
 * Edits a Unit as text. The static constructor registers UnitTypeConverter for the unit type once.
 * SetValue shows the unit's ToString text, while GetValue reads the text back through
 * PhysicalValue.UnitConverter.ConvertString. Typing in the box also marks the editor as changed.
 */
namespace Components.WPF.Analytics
{
    using System;
    using System.ComponentModel;
    using System.Windows.Controls;

    using global::Analytics.Mathphysics;
    using Components.WPF.Physics;
    using Mathematics.LA;
    using global::Physics.Formatting;
    using global::Physics.Values;
    using global::Physics.Units;

    /// <summary>
    /// A class that is used to edit a variable of type Unit
    /// </summary>
    public partial class UnitValueEditor : BaseVariableValueEditor
    {
        static UnitValueEditor()
        {
            TypeDescriptor.AddAttributes(PhysicalTypes.UnitType, new TypeConverterAttribute(typeof(UnitTypeConverter)));
            AssemblyManager.Register();
        }

        public UnitValueEditor()
        {
            InitializeComponent();
        }

        protected override Type GetEditingType()
        {
            return PhysicalTypes.UnitType;
        }

        protected override void SetValue(object x)
        {
            Unit val = (Unit)x;
            unitValue.StringValue = val.ToString();
            // The changed flag is set on every load, including loads from code.
            haschanged = true;
        }

        protected override object GetValue()
        {
            string textVector = unitValue.StringValue;
            string warning = null;
            // Parsing goes through the shared unit converter, not through Unit itself.
            Unit unit = PhysicalValue.UnitConverter.ConvertString(textVector, out warning);
            // Any non-empty warning counts as failure: the text is rejected with the warning as
            // the message even if a unit was produced.
            if (!string.IsNullOrEmpty(warning))
            {
                throw new ArgumentException(warning);
            }
            return unit;
        }

        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit to the text counts as a change, whether or not the text still parses.
            haschanged = true;
        }
    }
}
