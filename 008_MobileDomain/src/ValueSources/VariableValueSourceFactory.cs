/*
 * Creates a VariableValueSource with the given initial value and the default Nontrivial thread
 * kind.
 */
using Core.Container;
using Core.Tools.Threading;

namespace Mobile.Domain.ValueSources;

[Export(typeof(IVariableValueSourceFactory))]
public class VariableValueSourceFactory : IVariableValueSourceFactory
{
    public IVariableValueSource<TValue> Create<TValue>(TValue initialValue = default!)
    {
        return new VariableValueSource<TValue>(initialValue);
    }
}
