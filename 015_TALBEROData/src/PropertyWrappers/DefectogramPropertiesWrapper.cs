using System;
using TALBERO.Base;
using TALBERO.WPF.PropertyGrid;
using TALBERO.WPF.Validators;

namespace TALBERO.Data.PropertyWrappers
{
    /// <summary>
    /// Объект-обертка для отображения и изменения свойства 
    /// дефектограммы в свойствах документа
    /// </summary>
    [Name(typeof(DataResources), "Defectogram")]
    public class DefectogramPropertiesWrapper : CanalTypePropertiesWrapper
    {
        /// <summary>
        /// Builder of the defectogram properties wrapper.
        /// </summary>
        private class DefectogramPropertiesWrapperBuilder : ObjectPropertyWrapperBuilder
        {
            /// <summary>
            /// Constructs the defectogram properties wrapper on the instance.
            /// </summary>
            /// <param name="instance">Instance to build wrapper on.</param>
            /// <returns>Defectogram properties wrapper instance.</returns>
            public override ObjectPropertyWrapper Build(object instance)
            {
                // Lets the property grid create a wrapper for Defectogram instances.
                return new DefectogramPropertiesWrapper(instance);
            }

            /// <summary>
            /// Type of instances the builder can build wrapper on.
            /// </summary>
            public override Type InstanceType
            {
                get { return typeof(Defectogram); }
            }
        }

        /// <summary>
        /// Создает новый экземпляр класса
        /// </summary>
        /// <param name="instance">Инстанция</param>
        internal DefectogramPropertiesWrapper(object instance)
            : base(instance)
        {
        }

        /// <summary>
        /// Создает новый экземпляр класса
        /// </summary>
        public DefectogramPropertiesWrapper()
            : base(new Defectogram())
        {
        }
        /// <summary>
        /// Опоздание
        /// </summary>
        [Name(typeof(DataResources), "DefectogramDelay")]
        [DescriptionProperty(typeof(DataResources), "DefectogramDelayDescription")] 
        [Wrapper]
        public double Delay
        {            
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Разрядность дефектограммы
        /// </summary>
        [Name(typeof(DataResources), "DefectogramSample")]
        [DescriptionProperty(typeof(DataResources), "DefectogramSampleDescription")] 
        [Validator(typeof(PositiveValueValidator))]
        [Wrapper]
        public double Sample
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
    }
}
