/*
 * Wraps an Evolvent data object for the property grid. The abstract base only passes the instance
 * on to ObjectPropertyWrapper. The nested builder reports Evolvent as its instance type and builds
 * an EvolventPropertiesWrapper around whatever instance it is given.
 */
using System.Windows.Controls;
using TALBERO.Data;

namespace TALBERO.WPF
{
    public abstract class CanalTypePropertiesWrapper : PropertyGrid.ObjectPropertyWrapper
    {
        protected CanalTypePropertiesWrapper(object instance)
            : base(instance)
        {
        }
    }

    [Name(typeof(DataResources), "Evolvent")]
    public class EvolventPropertiesWrapper : CanalTypePropertiesWrapper
    {
        private class EvolventPropertiesWrapperBuilder : PropertyGrid.ObjectPropertyWrapperBuilder
        {
            public override PropertyGrid.ObjectPropertyWrapper Build(object instance)
            {
                return new EvolventPropertiesWrapper(instance);
            }

            public override System.Type InstanceType
            {
                get { return typeof(Evolvent); }
            }
        }
        internal EvolventPropertiesWrapper(object instance)
            : base(instance)
        { }

        /// <summary>
        /// The parameterless constructor wraps a newly created Evolvent, so a wrapper can exist
        /// without a supplied instance.
        /// </summary>
        public EvolventPropertiesWrapper()
            : base(new Evolvent())
        {
        }
    }
}
