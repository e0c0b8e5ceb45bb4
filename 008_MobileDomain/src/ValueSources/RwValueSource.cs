/*
 * Lazily cached source that reads through the value source held in an IRW wrapper and clears its
 * cache whenever that inner source is invalidated. Dispose unsubscribes, disposes the wrapper,
 * then the base.
 */
using Core.Tools.Threading;
using Mobile.Domain.ReferenceCounter;

namespace Mobile.Domain.ValueSources;

public class RwValueSource<T> : ValueSourcePerDependency<T>, IInvalidatedEventListener
{
    private readonly IRW<IValueSource<T>> _rwValueSource;

    public RwValueSource(IRW<IValueSource<T>> rwValueSource) : base(ThreadKind.Nontrivial)
    {
        _rwValueSource = rwValueSource;
        _rwValueSource.Value.InvalidatedEvent.AddListener(this, fireOnAdd: true);
    }

    public void OnInvalidated()
    {
        Invalidate();
    }

    protected override T CalculateValue()
    {
        return _rwValueSource.Value.Value;
    }

    public override void Dispose()
    {
        // Comes before disposing the wrapper because the listener removal reads through it.
        _rwValueSource.Value.InvalidatedEvent.RemoveListener(this);
        _rwValueSource.Dispose();
        base.Dispose();
    }
}
