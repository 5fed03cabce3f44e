using Mathematics.LA;

namespace Mathematics.CS
{
    public abstract class BaseSystem
    {
        #region Variables

        protected Vector3D fTranslation;
        protected Tensor3D fRotation;
        protected Vector3D fEulerAngles; // movement around x, y, z axes
        protected Vector3D fScale;

        #endregion
           
        #region Protected Methods

        /// <summary>
        /// Rebuilt from the full angle vector every time, so the rotation tensor always matches
        /// fEulerAngles; changing fEulerAngles without calling this leaves Rotation out of date.
        /// </summary>
        protected void DetRotationTensor()
        {    
            fRotation = Transformations.RotationTensor3D(fEulerAngles);
        }

        /// <summary>
        /// Every change of angles goes through here, so the rotation tensor is recomputed whenever
        /// the angles change.
        /// </summary>
        protected void SetEulerAngles(Vector3D angles)
        {
            fEulerAngles = angles;
            DetRotationTensor();
        }
        protected void SetTranslation(Vector3D Value)
        {
            fTranslation = Value;
        }
        protected void SetScale(Vector3D Value)
        {
            fScale = Value;
        }
        #endregion

        #region Protected Methods For Indexers

        protected double GetTranslationComponent(int Index)
        {
            return fTranslation[Index];
        }
        /// <summary>
        /// The component is written first, then the whole vector goes back through the property, so
        /// that any work done by the property setter also runs for single-component edits.
        /// </summary>
        protected void SetTranslationComponent(int Index, double Value)
        {
            fTranslation[Index] = Value;
            Translation = fTranslation;
        }
        protected double GetEulerAnglesComponent(int Index)
        {
            return fEulerAngles[Index];
        }
        /// <summary>
        /// Going back through EulerAngles recomputes the rotation tensor; writing fEulerAngles
        /// alone would leave Rotation holding the old angles.
        /// </summary>
        protected void SetEulerAnglesComponent(int Index, double Value)
        {
            fEulerAngles[Index] = Value;
            EulerAngles = fEulerAngles;
        }
        protected double GetScaleComponent(int Index)
        {
            return fScale[Index];
        }
        protected void SetScaleComponent(int Index, double Value)
        {
            fScale[Index] = Value;
            Scale = fScale;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Defaults give an identity placement: zero shift, unit scale, zero angles and the
        /// identity rotation, so relative and global coordinates coincide.
        /// </summary>
        public BaseSystem() : base()
        {
            fTranslation = Vector3D.Zero; // Ментралье координати ПСК в ГСК
            fScale = Vector3D.Unit; // Масштабний дільник
            fRotation = Tensor3D.Identity; // Матриця повороту навколо осей із ГСК
            fEulerAngles = Vector3D.Zero; // Кути Ейлера
        }
        
        #endregion

        #region Public Methods
        /// <summary>
        /// Moves the coordinate system in direction specified by the given vector
        /// </summary>
        /// <param name="dv"> vector of shift </param>
        public void Move(Vector3D dv)
        {
            // The shift is added to the current origin; MoveTo replaces it instead.
            Translation += dv;
        }
        /// <summary>
        /// Moves the coordinate frame to the point
        /// </summary>
        /// <param name="v"> new origin of the coordinate frame </param>
        public void MoveTo(Vector3D v)
        {
            Translation = v;
        }
        /// <summary>
        /// Rotates the coordinate system trough the angles Euler angles
        /// </summary>
        /// <param name="a"> vector of rotation with components AX, AY, AZ</param>
        public void Rotate(Vector3D a)
        {
            // Angles are added to the current ones and the rotation tensor is rebuilt from the
            // sum. The added angles are not composed as a separate rotation.
            EulerAngles += a;
        }
        
        #endregion

        #region Properties
        /// <summary>
        /// Gets (sets) vector of shift for the origin of the coordinate system of this local curvilinear system to the origin of the global 
        /// GCS coordinate system
        /// </summary>
        public Vector3D Translation
        {
            get { return fTranslation; }
            set { SetTranslation(value); }
        }
        /// <summary>
        /// Gets(sets) Euler angles which specify rotation the GCS (global coordinate system axes) to those of this system
        /// </summary>
        public Vector3D EulerAngles
        {
            get { return fEulerAngles; }
            set { SetEulerAngles(value); }
        }

        public Tensor3D Rotation
        {
            get { return fRotation; }
        }
        public Vector3D Scale
        {
            get { return fScale; }
            set { SetScale(value); }
        }

        /// <summary>
        /// Gets (sets) the x-coordinate of the center of the local system in the Global Cartesian Coordinate System
        /// </summary>
        public double X0 { get { return GetTranslationComponent(1); } set { SetTranslationComponent(1, value); } }
        /// <summary>
        /// Gets (sets) the y-coordinate of the center of the local system in the Global Cartesian Coordinate System
        /// </summary>
        public double Y0 { get { return GetTranslationComponent(2); } set { SetTranslationComponent(2, value); } }
        /// <summary>
        /// Gets (sets) the z-coordinate of the center of the local system in the Global Cartesian Coordinate System
        /// </summary>
        public double Z0 { get { return GetTranslationComponent(3); } set { SetTranslationComponent(3, value); } }
        /// <summary>
        /// Gets (sets) the angle of the rotation of the local coordinates around GCS x-axis
        /// </summary>
        public double AX { get { return GetEulerAnglesComponent(1); } set { SetEulerAnglesComponent(1, value); } }
        /// <summary>
        /// Gets (sets) the angle of the rotation of the local coordinates around GCS y-axis
        /// </summary>
        public double AY { get { return GetEulerAnglesComponent(2); } set { SetEulerAnglesComponent(2, value); } }
        /// <summary>
        /// Gets (sets) the angle of the rotation of the local coordinates around GCS z-axis
        /// </summary>
        public double AZ { get { return GetEulerAnglesComponent(3); } set { SetEulerAnglesComponent(3, value); } }
        /// <summary>
        /// Gets (sets) the scale divisor of the x-coordinate parameter
        /// </summary>
        public double SX { get { return GetScaleComponent(1); } set { SetScaleComponent(1, value); } }
        /// <summary>
        /// Gets (sets) the scale divisor of the y-coordinate parameter
        /// </summary>
        public double SY { get { return GetScaleComponent(2); } set { SetScaleComponent(2, value); } }
        /// <summary>
        /// Gets (sets) the scale divisor of the z-coordinate parameter
        /// </summary>
        public double SZ { get { return GetScaleComponent(3); } set { SetScaleComponent(3, value); } }

        #endregion

        #region Methods For Copying

        /// <summary>
        /// Fields are copied directly, so the copied rotation tensor is taken as it is and not
        /// rebuilt from the angles. Parameters are copied only when both systems are parametric,
        /// and they pass through the Parameters setter.
        /// </summary>
        public void CopyParameters(ref BaseSystem sys)
        {
            sys.fTranslation = fTranslation;
            sys.fScale = fScale;
            sys.fRotation = fRotation;
            sys.fEulerAngles = fEulerAngles;
            if (this is ParametricSystem && sys is ParametricSystem)
            {
                ((ParametricSystem)sys).Parameters = ((ParametricSystem)this).Parameters;
            }
        }

        /// <summary>
        /// Returns false only when source is null. A null copy, or one of a different concrete
        /// type, is replaced by a new instance of the source type. That instance is created through
        /// its parameterless constructor, so every concrete system needs one.
        /// </summary>
        public static bool CopySystem(BaseSystem source, ref BaseSystem copy)
        {
            if (source == null)
                return false;
            if (copy == null)
                copy = (BaseSystem)System.Activator.CreateInstance(source.GetType());
            else // copy != null
            {
                if (copy.GetType() != source.GetType())
                {
                    copy = (BaseSystem)System.Activator.CreateInstance(source.GetType());
                }
            }
            source.CopyParameters(ref copy);
            return true;
        }
        #endregion

        #region Coordinate Conversions

        /// <summary>
        /// Converts the coordinates of a relative system Point from this local system to the GCS (global) system
        /// </summary>
        /// <param name="RelativePoint">Vector of the relative coordinates without dimension </param>
        /// <returns>Vector of parallelepipedal (global) coordinates with dimensions</returns>
        public virtual Vector3D RelativeToGlobal(Vector3D RelativePoint)
        {
            // The order is scale, then rotate, then shift. With scale (2,1,1), no rotation and
            // translation (5,0,0), the relative point (1,0,0) maps to (7,0,0).
            Vector3D v1 = Vector3D.MultiplyComponents(RelativePoint, fScale);
            v1 = fRotation * v1;
            return fTranslation + v1;
        }
        /// <summary>
        /// Converts the coordinates of a relative system Point from the GCS (global) system to this local system
        /// </summary>
        /// <param name="GlobalPoint">Vector of the global coordinates with dimensions</param>
        /// <returns>Vector of the relative coordinates without dimension </returns>
        public virtual Vector3D GlobalToRelative(Vector3D GlobalPoint)
        {
            // This undoes RelativeToGlobal in reverse order. The transpose serves as the inverse
            // because the rotation tensor is orthonormal. For example, (7,0,0) gives (7-5)/2 = 1
            // in x. A zero scale component divides by zero here.
            Vector3D v = GlobalPoint - fTranslation;
            v = Tensor3D.TransposedVectorProduct(fRotation, v);
            return Vector3D.DivideComponents(v, fScale);
        }
        /// <summary>
        /// Converts the vector from the relative coordinates to the GCS (Global) system according to law Vi*Bi = VG (summa by I)
        /// </summary>
        /// <param name="RelativeVector">Vector of the relative coordinates without dimension</param>
        /// <returns>Vector with dimension as physical value in the GCS</returns>
        public virtual Vector3D RelativeToGlobalVector(Vector3D RelativeVector)
        {
            // Vectors are not shifted, only scaled and rotated, so this is RelativeToGlobal
            // without the translation.
            Vector3D v1 = Vector3D.MultiplyComponents(RelativeVector, fScale);
            return fRotation * v1;
        }
        /// <summary>
        /// Converts vector from the GCS (Global) system to this local system according to law VG*Bi = Vi (summa by I)
        /// </summary>
        /// <param name="GlobalVector">Vector with dimension as physical value in the GCS</param>
        /// <returns>Vector of the relative coordinates without dimension</returns>
        public virtual Vector3D GlobalToRelativeVector(Vector3D GlobalVector)
        {
            // The same as GlobalToRelative without subtracting the origin.
            Vector3D v = Tensor3D.TransposedVectorProduct(fRotation, GlobalVector);
            return Vector3D.DivideComponents(v, fScale);
        }
        /// <summary>
        /// Converts a normal vector from this local coordinate system to the Global Cartesian Coordinate System (GCS)
        /// </summary>
        /// <param name="RelativeVector">Normal vector in the Local Coordinate System</param>
        /// <returns>Normal vector in the Global Cartesian Coordinate System</returns>
        public virtual Vector3D RelativeToGlobalNormal(Vector3D RelativeVector)
        {
            // Normals are divided by the scale, not multiplied, so they stay perpendicular to
            // surfaces after non-uniform scaling. With scale (2,1,1), the normal (1,1,0) becomes
            // (0.5,1,0) before rotation.
            Vector3D v1 = Vector3D.DivideComponents(RelativeVector, fScale);
            return fRotation * v1;
        }
        /// <summary>
        /// Converts the normal vector from the Global Cartesian Coordinate System (GCS) to this local coordinate system
        /// </summary>
        /// <param name="GlobalVector">Vector of the Global Coordinate System</param>
        /// <returns>Vector of the Local Coordinate System</returns>
        public virtual Vector3D GlobalToRelativeNormal(Vector3D GlobalVector)
        {
            // This is the inverse of RelativeToGlobalNormal: rotate back, then multiply by the
            // scale.
            Vector3D v = Tensor3D.TransposedVectorProduct(fRotation, GlobalVector);
            return Vector3D.MultiplyComponents(v, fScale);
        }
        #endregion

        ///<summary>Converts the coordinates from this local system to the relative coordinates </summary>
        /// <param name="LocalPoint">local coordinates</param>
        /// <returns>relative coordinates</returns>
        public abstract Vector3D LocalToRelative(Vector3D LocalPoint);
        public abstract Vector3D LocalToGlobal(Vector3D LocalPoint);
        public abstract Vector3D RelativeToLocal(Vector3D RelativePoint);
        public abstract Vector3D GlobalToLocal(Vector3D GlobalPoint);
        public abstract Vector3D Lame(Vector3D LocalPoint);
        public abstract Tensor3D Metrics(Vector3D LocalPoint);
        public abstract Vector3D LocalToRelativeVector(Vector3D LocalPoint, Vector3D LocalVector);
        public abstract Vector3D LocalToGlobalVector(Vector3D LocalPoint, Vector3D LocalVector);
        public abstract Vector3D RelativeToLocalVector(Vector3D LocalPoint, Vector3D RelativeVector);
        public abstract Vector3D GlobalToLocalVector(Vector3D LocalPoint, Vector3D GlobalVector);
        public abstract Vector3D LocalToGlobalNormal(Vector3D LocalPoint, Vector3D LocalVector);
        public abstract Vector3D GlobalToLocalNormal(Vector3D LocalPoint, Vector3D GlobalVector);
        public abstract Tensor3D LocalToGlobalTensor(Vector3D LocalPoint, Tensor3D LocalTensor);
        public abstract Tensor3D GlobalToLocalTensor(Vector3D LocalPoint, Tensor3D GlobalTensor);
        public abstract Tensor3D Basis(Vector3D LocalPoint);
        public abstract string TypeName();
    }

    #region CurvilinearOrthogonalSystem

    /// <summary>
    /// Provides basic functionality for all curvilinear orthogonal coordinate systems
    /// </summary>
    public abstract class CurvilinearOrthogonalSystem : BaseSystem
    {
        protected CurvilinearOrthogonalSystem() : base()
        { }
        /// <summary>
        /// Local to global goes through relative coordinates. The subclass supplies the curvilinear
        /// part, and the base class adds scale, rotation and shift.
        /// </summary>
        public override Vector3D LocalToGlobal(Vector3D LocalPoint)
        {
            Vector3D v1 = LocalToRelative(LocalPoint);
            return RelativeToGlobal(v1);
        }
        public override Vector3D GlobalToLocal(Vector3D GlobalPoint)
        {
            Vector3D v = GlobalToRelative(GlobalPoint);
            return RelativeToLocal(v);
        }
        /// <summary>
        /// The local basis at the point turns local components into relative ones. The reverse uses
        /// the transposed basis, which assumes the basis columns are orthonormal.
        /// </summary>
        public override Vector3D LocalToRelativeVector(Vector3D LocalPoint, Vector3D LocalVector)
        {
            Tensor3D basis = Basis(LocalPoint);
            return basis * LocalVector;
        }
        public override Vector3D RelativeToLocalVector(Vector3D LocalPoint, Vector3D RelativeVector)
        {
            Tensor3D basis = Basis(LocalPoint);
            return Tensor3D.TransposedVectorProduct(basis, RelativeVector);
        }
        public override Vector3D GlobalToLocalVector(Vector3D LocalPoint, Vector3D GlobalVector)
        {
            Vector3D v = GlobalToRelativeVector(GlobalVector);
            return RelativeToLocalVector(LocalPoint, v);
        }
        public override Vector3D LocalToGlobalVector(Vector3D LocalPoint, Vector3D LocalVector)
        {
            Vector3D v = LocalToRelativeVector(LocalPoint, LocalVector);
            return RelativeToGlobalVector(v);
        }
        /// <summary>
        /// The global normal is brought back with the normal rule for scale, and then goes through
        /// the same local basis as ordinary vectors.
        /// </summary>
        public override Vector3D GlobalToLocalNormal(Vector3D LocalPoint, Vector3D GlobalVector)
        {
            Vector3D v = GlobalToRelativeNormal(GlobalVector);
            return RelativeToLocalVector(LocalPoint, v);
        }
        public override Vector3D LocalToGlobalNormal(Vector3D LocalPoint, Vector3D LocalVector)
        {
            Vector3D v = LocalToRelativeVector(LocalPoint, LocalVector);
            return RelativeToGlobalNormal(v);
        }
        /// <summary>
        /// The global tensor is first turned into relative axes using the rotation on both sides,
        /// and then into local axes using the basis on both sides. LocalToGlobalTensor applies the
        /// same steps in the opposite order.
        /// </summary>
        public override Tensor3D GlobalToLocalTensor(Vector3D LocalPoint, Tensor3D GlobalTensor)
        {
            Tensor3D q1 = Tensor3D.Transposed1Product(fRotation, GlobalTensor);
            q1 = q1 * fRotation;
            Tensor3D basis = Basis(LocalPoint);
            q1 = Tensor3D.Transposed1Product(basis, q1);
            return q1 * basis;
        }
        /// <summary>
        /// Basis on both sides first, then rotation on both sides, mirroring GlobalToLocalTensor.
        /// Scale is not applied to tensors in either direction.
        /// </summary>
        public override Tensor3D LocalToGlobalTensor(Vector3D LocalPoint, Tensor3D LocalTensor)
        {
            Tensor3D basis = Basis(LocalPoint);
            Tensor3D q1 = basis * LocalTensor;
            q1 = Tensor3D.Transposed2Product(q1, basis);
            q1 = fRotation * q1;
            return Tensor3D.Transposed2Product(q1, fRotation);
        }

        /// <summary>
        /// For an orthogonal system the metric is diagonal, holding the squared Lame coefficients.
        /// Lame coefficients (1,r,1) give the diagonal (1,r²,1).
        /// </summary>
        public override Tensor3D Metrics(Vector3D LocalPoint)
        {
            Vector3D l = Lame(LocalPoint);
            return new Tensor3D(Functions.Square(l[1]), 0, 0, 0, Functions.Square(l[2]), 0, 0, 0, Functions.Square(l[3]));
        }
    }
    #endregion CurvilinearOrthogonalSystem

    #region ParametricSystem

    /// <summary>
    /// Provides basic functionality for all curvilinear systems,
    /// which coordinates are formed with the aid of parameters
    /// </summary>
    public abstract class ParametricSystem : CurvilinearOrthogonalSystem
    {
        protected Vector3D fParameters;

        /// <summary>
        /// Gets the value of the parameter with a given index
        /// </summary>
        /// <param name="index"> an index of the parameter </param>
        /// <returns> value of the parameter with the specified index </returns>
        protected double GetParameter(int index)
        {
            return Parameters[index];
        }
        /// <summary>
        /// Sets the value to the parameter with a give index if it is nonnegative
        /// </summary>
        /// <param name="index"> an index of the parameter </param>
        /// <param name="Value"> a new value of the parameter </param>
        protected void SetParameter(int index, double Value)
        {
            // A negative value is ignored without an error, so the parameter keeps its previous
            // value.
            if (Value < 0)
            { }
            else
                fParameters[index] = Value;
        }
        /// <summary>
        /// Assigns new values to all parameters
        /// </summary>
        /// <param name="Value"> a vector which values will be assigned to the parameters </param>
        protected void SetParameters(Vector3D Value)
        {
            // Each component is checked on its own, so a vector with one negative component still
            // updates the other two.
            SetParameter(1, Value.X1);
            SetParameter(2, Value.X2);
            SetParameter(3, Value.X3);
        }
        /// <summary>
        /// Holds values of parameters
        /// </summary>
        public Vector3D Parameters
        {
            get { return fParameters; }
            set { SetParameters(value); }
        }
  
        /// <summary>
        /// Gets the value of the first parameter of the local curvilinear system.
        /// </summary>
        public double Alpha { get { return GetParameter(1); } set { SetParameter(1, value); } }
        /// <summary>
        /// Gets the value of the angular parameter of the local curvilinear system
        /// </summary>
        public double Beta { get { return GetParameter(2); } set { SetParameter(2, value); } }
        /// <summary>
        /// Gets the value of the axial parameter of the local curvilinear system
        /// </summary>
        public double Gamma { get { return GetParameter(3); } set { SetParameter(3, value); } }
        
        public ParametricSystem() : base()
        {
            // Parameters start at one in every component.
            fParameters = Vector3D.Unit;
        }
    }

    #endregion ParametricSystem
}
