/*
 * When the argument is omitted, Create passes default(TValue) as the initial value, which is 0,
 * false or null depending on the type.
 */
namespace Mobile.Domain.ValueSources
{
    public interface IVariableValueSourceFactory
    {
        IVariableValueSource<TValue> Create<TValue>(TValue initialValue = default(TValue));
    }
}
