/*
 * First import wizard page for a LAS file. It wraps each curve in a LasCurveViewModel and lets the
 * user either pick a depth curve or give a depth interval. The setters write straight through to
 * the LasFile, so this page keeps only the chosen curve's view model. A change to the depth curve,
 * Start or Step raises all dependent properties again, so the IDataErrorInfo indexer and IsValid
 * are re-read. Next passes the same file on to LasSelectDataViewModel.
 */
using TALBERO.Reading;
using TALBERO.Base;
using TALBERO.Data;
using System.Collections;
using System.Collections.Generic;
using TALBERO.Writing;

namespace TALBERO.Files.LAS.Import
{
    [FirstStep]
    public class LasSelectCanalViewModel : SelectUserDataViewModel, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// Holds the view model rather than the LasCurve so that it matches an item in Curves for
        /// binding; the setter keeps LasFile.DepthCurve in step with it.
        /// </summary>
        LasCurveViewModel depthCurve;

        public LasSelectCanalViewModel(DataFile dataFile)
            : base(dataFile)
        {
            LasFile lasFile = dataFile as LasFile;
            Curves = new List<LasCurveViewModel>();
            LasCurveViewModel d;
            foreach (LasCurve curve in lasFile.Curves)
            {
                d = new LasCurveViewModel(curve);
                Curves.Add(d);
                // Compared by reference; if the file has no depth curve yet, depthCurve stays null
                // and the page starts out needing an interval.
                if (lasFile.DepthCurve == curve)
                    depthCurve = d;
            }
        }

        public IList Curves { get; private set; }
        public LasCurveViewModel DepthCurve
        {
            get
            {
                return depthCurve;
            }
            set
            {
                if (depthCurve != value)
                {
                    depthCurve = value;

                    LasFile lasFile = Model as LasFile;
                    // Clearing the selection also clears the file's depth curve, and IsValid then
                    // requires Start and a nonzero Step.
                    if (value == null)
                        lasFile.DepthCurve = null;
                    else
                        lasFile.DepthCurve = value.Model;

                    UpdateValidateProperties();
                }
            }
        }

        public Depth? Start
        {
            get
            {
                return (Model as LasFile).Start;
            }
            set
            {
                if ((Model as LasFile).Start != value)
                {
                    (Model as LasFile).Start = value;
                    UpdateValidateProperties();
                }
            }
        }

        public Depth? Stop
        {
            get
            {
                return (Model as LasFile).Stop;
            }
            // Stop is stored without raising notifications; neither the indexer nor IsValid reads
            // it.
            set
            {
                (Model as LasFile).Stop = value;
            }
        }

        public Depth? Step
        {
            get
            {
                return (Model as LasFile).Step;
            }
            set
            {
                if ((Model as LasFile).Step != value)
                {
                    (Model as LasFile).Step = value;
                    UpdateValidateProperties();
                }
            }
        }

         /// <summary>
         /// Returns the error for Start or Step, or null. A depth curve or an interval has to be
         /// set, and without a depth curve a step of zero is rejected (as IsValid does).
         /// </summary>
         public string this[string propertyName]
        {
            get
            {
                string result = null;
                if (propertyName == PropertyExpression.GetName<Depth?>(() => Start))
                {
                    if (DepthCurve == null && Start == null)
                        result = LasResource.DepthCurveOrDepthIntervalNotSet;
                }

                if (propertyName == PropertyExpression.GetName<Depth?>(() => Step))
                {
                    if (DepthCurve == null && Step == null)
                        result = LasResource.DepthCurveOrDepthIntervalNotSet;
                    else if (DepthCurve == null && Step == Depth.Zero)
                        result = LasResource.StepIsZero;
                }

                return result;
            }
        }

         /// <summary>
         /// The errors are per property, through the indexer; the page as a whole has none.
         /// </summary>
         public string Error { get { return null; } }

         /// <summary>
         /// All four are raised together because the errors for Start and Step depend on
         /// DepthCurve. For example, choosing a depth curve removes the errors on both fields and
         /// can turn IsValid true.
         /// </summary>
         void UpdateValidateProperties()
         {
             RaisePropertyChanged(() => Start);
             RaisePropertyChanged(() => Step);
             RaisePropertyChanged(() => DepthCurve);
             RaisePropertyChanged(() => IsValid);
         }

         /// <summary>
         /// With a depth curve chosen the page is valid whatever the interval is. Without one,
         /// Start and Step must both be set and Step must be nonzero, so Start 100 with Step 0 is
         /// invalid.
         /// </summary>
         public override bool IsValid
         {
             get
             {
                 if (DepthCurve == null)
                 {
                     if (Start == null || Step == null)
                         return false;
                     if (Step.Value == Depth.Zero)
                         return false;
                 }
                 return true;
             }
         }
        
        public override string Title
        {
            get
            {
                // Two lines separated by a newline: the step counter first, then the page caption.
                return LasResource.step + " 1 " + LasResource.stepFrom + " 2" + '\n' + LasResource.SelectingCanals;
            }
        }

        /// <summary>
        /// The second page gets the same LasFile, carrying the depth choice, the interval and the
        /// curve selection made here.
        /// </summary>
        protected override SelectUserDataViewModel Next()
        {
            LasFile lasFile = Model as LasFile;
            return new LasSelectDataViewModel(lasFile);
        }
        
    }

    public class LasCurveViewModel
    {
        /// <summary>
        /// A new wrapper sets Selected to true, which writes through to the curve's own flag.
        /// </summary>
        internal LasCurveViewModel(LasCurve curve)
        {
            Model = curve;
            Selected = true;
        }

        public LasCurve Model { get; private set; }

        public string Mnemonics
        {
            get { return Model.Description.Mnemonics; }
        }
        /// <summary>
        /// Reads and writes LasCurve.Selected directly, so the choice stays on the curve after the
        /// view model is gone.
        /// </summary>
        public bool Selected
        {
            get
            {
                return Model.Selected;
            }
            set
            {
                Model.Selected = value;
            }
        }
        public string Units
        {
            get { return Model.Description.Units; }
        }
        public string Description
        {
            get { return Model.Description.Description; }
        }
        
    }
}
