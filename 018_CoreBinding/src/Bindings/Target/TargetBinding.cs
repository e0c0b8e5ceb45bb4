using Core.Binding.Bindings;
using Core.Binding.Converters;

namespace Core.Binding.Bindings.Target;

/// <summary>
/// Base of target bindings. The target is held weakly, so a binding does not keep a view alive;
/// once the target is collected, values are dropped.
/// </summary>
public abstract class TargetBinding : ITargetBinding
{
    private readonly WeakReference<object> _target;

    protected TargetBinding(object target)
    {
        _target = new WeakReference<object>(target);
    }

    public event EventHandler<TargetChangedEventArgs> ValueChanged;

    public object Target => _target.TryGetTarget(out var target) ? target : null;

    public abstract Type TargetType { get; }

    public virtual BindingMode DefaultMode => BindingMode.OneWay;

    public abstract void SetValue(object value);

    public virtual void SubscribeToEvents()
    {
    }

    /// <summary>
    /// Reports a value changed on the target, for bindings that write back to their source.
    /// </summary>
    protected void FireValueChanged(object newValue)
    {
        ValueChanged?.Invoke(this, new TargetChangedEventArgs(newValue));
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool isDisposing)
    {
        if (isDisposing)
            ValueChanged = null;
    }
}

/// <summary>
/// Typed target binding: values reach <see cref="InternalSetValue"/> as <typeparamref name="TValue"/>.
/// </summary>
public abstract class TargetBinding<TTarget, TValue> : TargetBinding
    where TTarget : class
{
    protected TargetBinding(TTarget target) : base(target)
    {
    }

    public new TTarget Target => (TTarget)base.Target;

    public override Type TargetType => typeof(TValue);

    public override void SetValue(object value)
    {
        InternalSetValue(ValueCast.To<TValue>(value));
    }

    public void SetValue(TValue value)
    {
        InternalSetValue(value);
    }

    protected abstract void InternalSetValue(TValue value);

    protected void FireValueChanged(TValue newValue)
    {
        base.FireValueChanged(newValue);
    }
}
