using System.Linq;
using Physics.Units;
using Physics.Values;

namespace Physics.Materials {
    public abstract class Properties {
        protected Properties() { }

    }

    public class IsotropicSolid : Material {

        #region State
        protected sealed override State GetState() {
            return State.Solid;
        }
        #endregion

        #region Constants 
        /// <summary>
        /// First and second Lame' Constants
        /// </summary>
        /// <param name="E">Elasticity modulus</param>
        /// <param name="Nu">Poisson's ratio</param>
        /// <param name="Lambda">First Lame' Constant</param>
        /// <param name="Mu">Second Lame' Constant</param>
        protected static void GetLameConstants(double E, double Nu, out double Lambda, out double Mu) {
            // With E = 1 and Nu = 0.3: Lambda = 0.3 / (1.3 * 0.4) ≈ 0.5769 and Mu = 1 / 2.6 ≈
            // 0.3846. As Nu approaches 0.5, Lambda grows without bound, and at exactly 0.5 the
            // double division gives Infinity rather than an exception.
            Lambda = Nu * E / ( (1 + Nu)*(1-2*Nu) );
            Mu = E / ( 2 * (1 + Nu) );
        }
        /// <summary>
        /// Shear modulus
        /// </summary>
        /// <param name="E">Elasticity modulus</param>
        /// <param name="Nu">Poisson's ratio</param>
        /// <param name="G">Shear modulus</param>
        /// <remarks>the same as second Lame' constant</remarks>
        protected static void GetShearModulus(double E, double Nu, out double G) {
            // This is the same expression as Mu in GetLameConstants, so both must change together.
            // With E = 1 and Nu = 0.3, G ≈ 0.3846.
            G = E / (2 * (1 + Nu));        
        }
        /// <summary>
        /// Kirhgof's ratio from elasticity theory
        /// </summary>
        /// <param name="E">Elasticity modulus</param>
        /// <param name="Nu">Poisson's ratio</param>
        /// <param name="Kh">Kirhgof's ratio for materials without voids (isotropic continnum)</param>
        protected static void GetKirhgofRatioElasticity(double E, double Nu, out double Kh) {
            // With E = 1 and Nu = 0.3, Kh = 1 / 1.2 ≈ 0.8333. Nu = 0.5 makes the denominator zero.
            Kh = E/(3*(1-2*Nu));
        }
        /// <summary>
        /// Kirhgof's ratio from Lame' constants
        /// </summary>
        /// <param name="Lambda">First Lame' Constant</param>
        /// <param name="Mu">Second Lame' Constant</param>
        /// <param name="Kh">Kirhgof's ratio</param>
        protected static void GetKirhgofRatioLame(double Lambda, double Mu, out double Kh) {
            // 2.0 forces floating-point division; 2/3 in integers would be 0 and drop the Mu term.
            // For the Lame values above, 0.5769 + 0.2564 ≈ 0.8333, which matches
            // GetKirhgofRatioElasticity.
            Kh = Lambda + 2.0/3*Mu;
        }
        /// <summary>
        /// Elasticity modulus
        /// </summary>
        /// <param name="Lambda">First Lame' Constant</param>
        /// <param name="Mu">Second Lame' Constant</param>
        /// <param name="E">Elasticity modulus</param>
        /// <param name="Nu">Poisson's ratio</param>
        protected static void GetElasticityModulus(double Lambda, double Mu, out double E, out double Nu) {
            // This is the inverse of GetLameConstants: Lambda ≈ 0.5769 and Mu ≈ 0.3846 give back E
            // ≈ 1 and Nu ≈ 0.3. Lambda = -Mu makes both denominators zero.
            E = Mu * (3*Lambda + 2*Mu)/(Lambda+Mu);
            Nu = Lambda / (2*(Lambda + Mu));
        }
        /// <summary>
        /// Thermal diffusivity constant
        /// </summary>
        /// <param name="Rho">Density</param>
        /// <param name="C">Specific Heat Constant</param>
        /// <param name="K">Thermal Conductivity</param>
        /// <param name="Alpha">Thermal diffusivity</param>
        protected static void GetAlpha(ScalarValue Rho, ScalarValue C, ScalarValue K, out ScalarValue Alpha) {
            // Units come from the ScalarValue operators, so the result's unit is derived from the
            // three inputs rather than stated here.
            Alpha = K / (Rho * C);
        }
        #endregion

        #region Dependences
        /// <summary>
        /// Density feeds thermal diffusivity, so Alpha is refreshed whenever Rho is set.
        /// </summary>
        protected virtual void CalculateRhoDependant() {
            GetAlpha(fRho, fC, fK, out fAlpha);
        }
        protected virtual void CalculateThermalDependant() {
            GetAlpha(fRho, fC, fK, out fAlpha);
        }
        #endregion 

        #region Setters
        /// <summary>
        /// The field is assigned before the recalculation, because CalculateRhoDependant reads
        /// fRho.
        /// </summary>
        protected virtual void SetRho( ScalarValue value ) {
            fRho = value;
            CalculateRhoDependant();
        }
        /// <summary>
        /// Nu and E feed no stored value, so setting them triggers no recalculation.
        /// </summary>
        protected virtual void SetNu( ScalarValue value ) {
            fNu = value;
        }
        protected virtual void SetE( ScalarValue value ) {
            fE = value;
        }
        protected virtual void SetC( ScalarValue value ) {
            fC = value;
            CalculateThermalDependant();
        }
        protected virtual void SetK( ScalarValue value ) {
            fK = value;
            CalculateThermalDependant();
        }
        /// <summary>
        /// Alpha has no public setter. Any value set here is replaced the next time Rho, C or K
        /// changes.
        /// </summary>
        protected virtual void SetAlpha(ScalarValue value) {
            fAlpha = value;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Density in mass per length cube
        /// </summary>
        protected ScalarValue fRho;
        /// <summary>
        /// Specific Heat Capacity
        /// </summary>
        protected ScalarValue fC;
        /// <summary>
        /// Thermal Conductivity
        /// </summary>
        protected ScalarValue fK;
        /// <summary>
        /// Thermal diffusivity
        /// </summary>
        protected ScalarValue fAlpha;
        /// <summary>
        /// Elasticity modulus
        /// </summary>
        protected ScalarValue fE;
        /// <summary>
        /// Poisson's Ratio
        /// </summary>
        protected ScalarValue fNu;
        #endregion 

        #region Properties
        public ScalarValue Rho {
            get {
                return fRho;
            }
            set {
                SetRho(value);
            }
        }
        public ScalarValue C {
            get {
                return fC;
            }
            set {
                SetC(value);
            }
        }
        public ScalarValue K {
            get {
                return fK;
            }
            set {
                SetK(value);
            }
        }
        public ScalarValue Alpha {
            get {
                return fAlpha;
            }
        }
        public ScalarValue Nu {
            get {
                return fNu;
            }
            set {
                SetNu(value);
            }
        }
        public ScalarValue E {
            get {
                return fE;
            }
            set {
                SetE(value);
            }
        }
        #endregion 

        #region Constructor
        public IsotropicSolid() : base() {
            
            fRho = new ScalarValue(Systems.SI.CreateStandardUnit(Dimension.Mass/(Dimension.Length ^ 3)),1);
            fC = new ScalarValue(Systems.SI.CreateStandardUnit((Dimension.Length ^ 2) * (Dimension.Time ^ -2) / Dimension.Temperature), 1);
            fK = new ScalarValue(Systems.SI.CreateStandardUnit(Dimension.Mass * Dimension.Length * (Dimension.Time ^ -3) / Dimension.Temperature), 1);
            // This must run after fRho, fC and fK are assigned, because GetAlpha reads all three.
            // With every input at 1, Alpha starts at 1.
            CalculateThermalDependant();
            // The default Poisson's ratio of 0.3 keeps 1 - 2*Nu nonzero in the elastic
            // conversions.
            fNu = new ScalarValue(Systems.SI.CreateStandardUnit(Dimension.Dimensionless), 0.3);
            fE = new ScalarValue(Systems.SI.CreateStandardUnit(Dimension.Mass/(Dimension.Length * (Dimension.Time ^ 2))),1);
        }
        #endregion
    }
}
