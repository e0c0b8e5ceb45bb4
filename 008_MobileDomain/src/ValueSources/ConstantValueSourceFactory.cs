/*
 * Exported factory that returns a new ConstantValueSource holding the given value on each call.
 */
using Core.Container;

namespace Mobile.Domain.ValueSources
{
    [Export(typeof(IConstantValueSourceFactory))]
    public class ConstantValueSourceFactory: IConstantValueSourceFactory
    {
        public IValueSourcePerDependency<TValue> Create<TValue>(TValue value)
        {
            return new ConstantValueSource<TValue>(value);
        }
    }
}
