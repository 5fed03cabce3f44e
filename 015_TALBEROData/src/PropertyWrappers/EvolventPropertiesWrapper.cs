/*
 * Presents Evolvent objects in the property grid. A nested builder reports Evolvent as the type it
 * handles and wraps any given instance in this class. The public constructor wraps a newly created
 * Evolvent.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using TALBERO.Base;
using TALBERO.WPF.PropertyGrid;

namespace TALBERO.Data.PropertyWrappers
{
    /// <summary>
    /// Обертка свойств развертки волнового сигнала
    /// </summary>    
    [Name(typeof(DataResources), "Evolvent")]
    public class EvolventPropertiesWrapper : CanalTypePropertiesWrapper
    {
        #region EvolventPropertiesWrapperBuilder

        private class EvolventPropertiesWrapperBuilder : ObjectPropertyWrapperBuilder
        {
            public override ObjectPropertyWrapper Build(object instance)
            {
                // The instance is passed through unchecked, so the caller must supply an Evolvent.
                return new EvolventPropertiesWrapper(instance);
            }

            public override Type InstanceType
            {
                get { return typeof(Evolvent); }
            }
        }

        #endregion

        #region Construction

        internal EvolventPropertiesWrapper(object instance) : 
            base(instance)
        {
        }

        //Для типа регистрации
        public EvolventPropertiesWrapper()
            : base(new Evolvent())
        {
        }

        #endregion
    }
}
