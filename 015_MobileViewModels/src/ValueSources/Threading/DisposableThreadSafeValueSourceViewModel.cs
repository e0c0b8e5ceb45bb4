/*
 * Thread-safe view model that owns its per-dependency source. Disposing it runs the base cleanup,
 * which detaches the subscription, and then disposes the wrapped source.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Threading;

public class DisposableThreadSafeValueSourceViewModel<T> : ThreadSafeValueSourceViewModel<T>
{
    private readonly IValueSourcePerDependency<T> _valueSource;

    public DisposableThreadSafeValueSourceViewModel(IValueSourcePerDependency<T> valueSource) 
        : base(valueSource)
    {
        _valueSource = valueSource;
    }
    
    protected override void InternalDispose()
    {
        base.InternalDispose();
        _valueSource.Dispose();
    }
}
