/*
 * Wraps one CHANNL for the import dialog. It preselects a channel kind from the channel's axis
 * data and copies any later selection back onto the CHANNL, where Canal2DDlisCanal reads it.
 */
using System;
using System.Linq;
using System.Text;
using TALBERO.Files.DLIS.Core;
using TALBERO.Base;
using TALBERO.Base.Units;
using TALBERO.Data.View;

namespace TALBERO.Files.DLIS.Import
{
    class DlisLoadableCanal2DViewModel : SelectCanalKindViewModel
    {
        private CHANNL Canal;
        private Boolean isParametrsDefault = false;

        internal DlisLoadableCanal2DViewModel(CHANNL canal) : base()
        {
            this.Canal = canal;
            #region parameters
            #region axis parameters
            // Time parameters are tried first. A missing delay or sampling-step unit borrows the
            // other one, and with both units present and a positive step, the values are converted
            // to microseconds and the first kind is selected.
            if (this.Canal.IsExistAxis)
            {
                this.Comment = Canal.AxisComment;
                UnitBase d1 = DlisUnits.ToUnitBase(Canal.DelayUnits);
                UnitBase d2 = DlisUnits.ToUnitBase(Canal.SamplingStepUnits);
                if (d1 == null)
                {
                    d1 = d2;
                }
                if (d2 == null)
                {
                    d2 = d1;
                }
                if (d1 != null && d2 != null && Canal.SamplingStep > 0)
                {
                    try
                    {
                        Double delay = UnitBase.Convert(d1, TimeUnits.Microsecond, Canal.Delay);
                        Double sample = UnitBase.Convert(d2, TimeUnits.Microsecond, Canal.SamplingStep);
                        this.CanalKinds.ElementAt(0).Delay = delay;
                        this.CanalKinds.ElementAt(0).Sample = sample;
                        this.CanalKind = this.CanalKinds.ElementAt(0);
                        isParametrsDefault = true;
                    }
                    catch (Exception) { }
                }
                // If the time route failed or was skipped, the degree axis fills the third kind
                // with its coordinates and spacing and replaces the comment. Exceptions in either
                // route are swallowed and leave isParametrsDefault false, since the flag is set
                // last.
                if (isParametrsDefault == false)
                {
                    try
                    {
                        AXIS degAxis = Canal.GetDegAxis();
                        if (degAxis != null)
                        {
                            this.CanalKinds.ElementAt(2).Delay = degAxis.COORDINATES;
                            this.CanalKinds.ElementAt(2).Sample = degAxis.SPACING;
                            this.CanalKind = this.CanalKinds.ElementAt(2);
                            this.Comment = Canal.GetDegAxisComent();
                            isParametrsDefault = true;
                        }
                    }
                    catch (Exception) { }
                }
            }
            #endregion axis parameters
            #endregion parameters
        }
        public String Mnemonics
        {
            get
            {
                return this.Canal.Name;
            }
        }
        public String SampleCount
        {
            get
            {
                return this.Canal.Dimention();
            }
        }
        public String Comment
        {
            get;
            set;
        }
        /// <summary>
        /// True only when one of the two constructor routes ran to completion.
        /// </summary>
        public Boolean IsParametrsDefault
        {
            get
            {
                return this.isParametrsDefault;
            }
        }
        /// <summary>
        /// Mirrors the selection onto the CHANNL, and clears it there when no kind is selected.
        /// </summary>
        protected override void OnCanalKindChanged()
        {
            if (this.CanalKind != null)
            {
                this.Canal.CanalKind = this.CanalKind.CanalKind;
            }
            else
            {
                this.Canal.CanalKind = null;
            }
        }
    }
}
