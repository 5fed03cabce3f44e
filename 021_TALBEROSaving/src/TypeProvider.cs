/*
 * Bundles the getters used to resolve standard types, generic types and wrappers; they are handed
 * over once in the constructor and exposed read-only.
 */
namespace TALBERO.Saving
{
  public class TypeProvider
  {
    protected TypeGetter standardGetter;
    protected TypeGetter genericGetter;
    protected WrapperGetter wrapperGetter;

    public TypeGetter Standard { get { return standardGetter; } }
    public TypeGetter Generic { get { return genericGetter; } }
    public WrapperGetter Wrapper { get { return wrapperGetter; } }

    public TypeProvider(TypeGetter standard, TypeGetter generic, WrapperGetter wrapper)
    {
      standardGetter = standard;
      genericGetter = generic;
      wrapperGetter = wrapper;
    }
  }
}
