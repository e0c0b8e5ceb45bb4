namespace Core.Binding.Bindings.Target;

/// <summary>
/// Target binding that writes a value through <see cref="SetValueImpl"/>, unless the target is gone
/// or a platform check says the value must be dropped.
/// </summary>
public abstract class ConvertingTargetBinding<TTarget, TValue> : TargetBinding<TTarget, TValue>
    where TTarget : class
{
    protected ConvertingTargetBinding(TTarget target) : base(target)
    {
    }

    protected sealed override void InternalSetValue(TValue value)
    {
        var target = Target;
        if (target == null)
            return;

        if (ShouldSkipSetValueForPlatformSpecificReasons(target, value))
            return;

        SetValueImpl(target, value);
    }

    protected abstract void SetValueImpl(TTarget target, TValue value);

    protected virtual bool ShouldSkipSetValueForPlatformSpecificReasons(TTarget target, TValue value)
    {
        return false;
    }
}
