/*
 * Adds SetValue, and because TValue is an input here this interface cannot be covariant like
 * IValueSource.
 */
namespace Mobile.Domain.ValueSources
{
    public interface IVariableValueSource<TValue> : IValueSource<TValue>
    {
        void SetValue(TValue value);
    }
}
