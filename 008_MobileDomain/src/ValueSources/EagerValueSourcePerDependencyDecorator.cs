/*
 * Eager decorator that also owns its per-dependency inner source: Dispose disposes the inner
 * source first, then unsubscribes through the base.
 */
using Core.Tools.Threading;

namespace Mobile.Domain.ValueSources;

public class EagerValueSourcePerDependencyDecorator<TValue> : EagerValueSourceDecorator<TValue>
{
    public EagerValueSourcePerDependencyDecorator(
        IValueSourcePerDependency<TValue> innerValueSource, 
        ThreadKind threadKind = ThreadKind.Nontrivial) : base(innerValueSource, threadKind)
    {
    }

    public override void Dispose()
    {
        ((IValueSourcePerDependency<TValue>)InnerValueSource).Dispose();
        base.Dispose();
    }
}
