/*
 * View models that wrap physics material objects for display and editing in a property grid.
 * ViewModel<T> holds the wrapped object and forwards ToString to it. BaseMaterialViewModel adds
 * the material name and matter state, and IsotropicSolidViewModel exposes density, thermal and
 * structural scalar values. Setters write straight through to the wrapped material and raise
 * change notifications. Scalar setters accept a value only when its unit is convertible to the
 * unit of the current value. Attributes pair each property with keys in MATPADResources for labels
 * and categories.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using TALBERO.WPF.PropertyGrid;
using TALBERO.Base;
using Physics.Values;
using Physics.Materials;
using Physics.Units;
using Components.WPF.Physics;

namespace MATPAD
{
    public abstract class ViewModel<T> : NotificationObject
    {

        /// <summary>
        /// The wrapped object is assigned by the constructor, and derived view models read and
        /// write its members directly.
        /// </summary>
        protected T data = default(T);

        public T Data { get { return data; } }

        public ViewModel(T x) : base() { data = x; }

        public override string ToString()
        {
            // Forwards to the wrapped object, so a view model built with null throws here.
            return data.ToString();
        }
    }




    [Name(typeof(MATPADResources), "Material")]
    public class BaseMaterialViewModel<T> : ViewModel<T> where T : Material
    {

        public BaseMaterialViewModel(T v) : base(v) { }

        [Name(typeof(MATPADResources), "Name")]
        [CategoryProperty(typeof(MATPADResources), "GeneralCategory")]
        public string Name
        {
            get { return data.Name; }
            set
            {
                data.Name = value;
                // Raised on every set, even when the new name equals the old one.
                RaisePropertyChanged(() => Name);
            }
        }

        [Name(typeof(MATPADResources), "State")]
        [CategoryProperty(typeof(MATPADResources), "GeneralCategory")]
        public State State { get { return data.MatterState; } }

        public override string ToString()
        {
            // WPF items that show this view model without a template display this text, which is
            // the material name, for example "STEEL".
            return Name;
        }

    }

    [Name(typeof(MATPADResources), "IsotropicSolid")]
    public class IsotropicSolidViewModel : BaseMaterialViewModel<IsotropicSolid>
    {
        public IsotropicSolidViewModel(IsotropicSolid v) : base(v) { }


        [CategoryProperty(typeof(MATPADResources), "GeneralCategory")]
        [Name(typeof(MATPADResources), "Density")]
        [Converter(typeof(ScalarValueConverter))]
        public ScalarValue Density
        {
            get { return data.Rho; }
            set
            {
                // A value whose unit is not convertible to the current density unit is ignored:
                // nothing is assigned and no notification is raised.
                if (Unit.Convertible(data.Rho.Unit, value.Unit))
                {
                    data.Rho = value;
                    RaisePropertyChanged(() => Density);
                    // Density, heat capacity and conductivity all notify HeatDiffusivity as well,
                    // so bindings re-read that read-only value after any of the three changes.
                    RaisePropertyChanged(() => HeatDiffusivity);
                }
            }
        }

        [CategoryProperty(typeof(MATPADResources), "ThermalCategory")]
        [Name(typeof(MATPADResources), "HeatCapacity")]
        [Converter(typeof(ScalarValueConverter))]
        public ScalarValue HeatCapacity
        {
            get { return data.C; }
            set
            {
                // Same unit guard as Density; a heat capacity in a non-convertible unit is dropped
                // without notification.
                if (Unit.Convertible(data.C.Unit, value.Unit))
                {
                    data.C = value;
                    RaisePropertyChanged(() => HeatCapacity);
                    RaisePropertyChanged(() => HeatDiffusivity);
                }
            }
        }

        [CategoryProperty(typeof(MATPADResources), "ThermalCategory")]
        [Name(typeof(MATPADResources), "HeatConductivity")]
        [Converter(typeof(ScalarValueConverter))]
        public ScalarValue HeatConductivity
        {
            get { return data.K; }
            set
            {
                // Same guard again; an accepted value also refreshes HeatDiffusivity, as in the
                // two setters above.
                if (Unit.Convertible(data.K.Unit, value.Unit))
                {
                    data.K = value;
                    RaisePropertyChanged(() => HeatConductivity);
                    RaisePropertyChanged(() => HeatDiffusivity);
                }
            }
        }

        [CategoryProperty(typeof(MATPADResources), "ThermalCategory")]
        [Name(typeof(MATPADResources), "HeatDiffusivity")]
        [Converter(typeof(ScalarValueConverter))]
        public ScalarValue HeatDiffusivity
        {
            // Read-only: returns the material's Alpha as stored, and bindings re-read it only on
            // the notifications raised by the three thermal setters.
            get { return data.Alpha; }
        }

        [CategoryProperty(typeof(MATPADResources), "StructuralCategory")]
        [Name(typeof(MATPADResources), "Young")]
        [Converter(typeof(ScalarValueConverter))]
        public ScalarValue Young
        {
            get { return data.E; }
            set
            {
                if (Unit.Convertible(data.E.Unit, value.Unit))
                {
                    data.E = value;
                    // Young and Poisson notify only themselves, since no other property here is
                    // re-read when they change.
                    RaisePropertyChanged(() => Young);
                }
            }
        }

        [CategoryProperty(typeof(MATPADResources), "StructuralCategory")]
        [Name(typeof(MATPADResources), "Poisson")]
        [Converter(typeof(ScalarValueConverter))]
        public ScalarValue Poisson
        {
            get { return data.Nu; }
            set
            {
                // Same unit guard as the other setters; a value whose unit is not convertible to
                // the current Poisson unit is dropped.
                if (Unit.Convertible(data.Nu.Unit, value.Unit))
                {
                    data.Nu = value;
                    RaisePropertyChanged(() => Poisson);
                }
            }
        }

    }
}
