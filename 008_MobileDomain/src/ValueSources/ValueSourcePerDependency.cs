/*
 * ValueSource with a Dispose that does nothing by default, which derived sources can override to
 * release their subscriptions.
 */
using Core.Tools.Threading;

namespace Mobile.Domain.ValueSources;

public abstract class ValueSourcePerDependency<TValue> : ValueSource<TValue>, IValueSourcePerDependency<TValue>
{
    protected ValueSourcePerDependency(ThreadKind threadKind = ThreadKind.Nontrivial) : base(threadKind)
    {
    }

    // ReSharper disable once VirtualMemberNeverOverridden.Global
    public virtual void Dispose()
    {
    }
}
