/*
 * Interface with two parameterless void callbacks, BeforeSerialization and AfterDeserialization,
 * for implementing types.
 */
namespace TALBERO.Saving
{
    public interface IOnSerialization
    {
        void BeforeSerialization();

        void AfterDeserialization();
    }
}
