/*
 * Wraps a value source for view binding. A calculated field for property Value caches the source's
 * value, refreshes on each Invalidated notification, and then raises ValueSourceInvalidated. The
 * extension methods pick the wrapper type, and disposable per-dependency sources get the variant
 * that disposes them.
 */
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.ValueSources.Threading;

public class ThreadSafeValueSourceViewModel<T> : ViewModel, IThreadSafeValueSourceViewModel<T>
{
    private readonly ICalculatedField<T> _calculatedField;
    
    private readonly IValueSource<T> _valueSource;

    public ThreadSafeValueSourceViewModel(IValueSource<T> valueSource)
    {
        _valueSource = valueSource;
        
        // The source is read once here for the initial value. Later reads come from the field
        // until the next refresh.
        _calculatedField = CalculatedFields.CreateCalculatedField<T>(
            this,
            nameof(Value),
            () => _valueSource.Value,
            valueSource.Value);
        
        _valueSource.Invalidated += OnValueSourceInvalidated;
    }

    public T Value => _calculatedField.Value;
    
    public event Action ValueSourceInvalidated;
    
    private void OnValueSourceInvalidated()
    {
        _calculatedField.Refresh();
        ValueSourceInvalidated.Raise();
    }

    protected virtual void InternalDispose()
    {
        _valueSource.Invalidated -= OnValueSourceInvalidated;
    }
    
    /// <summary>
    /// InternalDispose runs before the base disposal so the source subscription goes first.
    /// Subclasses extend InternalDispose, not Dispose.
    /// </summary>
    public override void Dispose()
    {
        InternalDispose();
        base.Dispose();
    }
}

public static class ThreadSafeValueSourceViewModelExtensions
{
    public static IThreadSafeValueSourceViewModel<T> ToThreadSafeViewModel<T>(this IValueSource<T> valueSource)
    {
        // Per-dependency sources are handed over to the wrapper, which disposes them with itself.
        // Other sources stay with their owner.
        if (valueSource is IValueSourcePerDependency<T> perDependencyValueSource)
        {
            return new DisposableThreadSafeValueSourceViewModel<T>(perDependencyValueSource);
        }
        
        return new ThreadSafeValueSourceViewModel<T>(valueSource);
    }

    public static IThreadSafeValueSourceViewModel<T> ToThreadSafeViewModelFromConstant<T>(this T value)
    {
        return new ThreadSafeValueSourceViewModel<T>(new ConstantValueSource<T>(value));
    }
}
