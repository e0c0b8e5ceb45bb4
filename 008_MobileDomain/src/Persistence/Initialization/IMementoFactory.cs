/*
 * Creates an object for a given runtime type and returns it untyped, as object.
 */
namespace Mobile.Domain.Persistence.Initialization
{
    public interface IMementoFactory
    {
        object Create(System.Type type);
    }
}
