/*
 * Forwards each value set on the binding to a caller-supplied action for the target, with OneWay
 * as the default mode. The value is dropped when the target is null or IsDisposedByAndroid reports
 * it, so the action never runs against such a target.
 */
using System;
using Android.Runtime;
using Mobile.Droid.miriNex.Extensions;
using Core.Binding.Bindings;
using Core.Binding.Bindings.Target;

namespace Mobile.Droid.miriNex.Bindings;

public class AndroidOneWayActionBinding<TTarget,TValue> : TargetBinding<TTarget, TValue> where TTarget:class, IJavaObject
{
    private readonly Action<TTarget, TValue> _action;

    public AndroidOneWayActionBinding(TTarget target, Action<TTarget, TValue> action) : base(target)
    {
        _action = action;
    }

    public override BindingMode DefaultMode => BindingMode.OneWay;
        
    protected override void InternalSetValue(TValue value)
    {
        var target = Target;

        if (target == null)
        {
            return;
        }

        if (target.IsDisposedByAndroid())
        {
            return;
        }

        _action.Invoke(target, value);
    }
}
