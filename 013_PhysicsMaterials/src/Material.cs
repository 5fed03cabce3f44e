/*
 * Gives every material a settable name, defaulting to "Material", and a read-only MatterState that
 * each concrete subclass supplies by overriding GetState.
 */
namespace Physics.Materials {
    public enum State : int {
        Vacuum, Gas, Liquid, Solid, Plasma
    }
    public abstract class Material {
        protected string name;
        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }
        protected abstract State GetState();
        /// <summary>
        /// Calls GetState on every read; the value is not stored.
        /// </summary>
        public State MatterState { get { return GetState(); } }
        
        public Material() {
            name = "Material";
        }
    }
}
