/*
 * One-way action binding that, when disposed, pushes null through SetValue before base disposal,
 * so the action runs once more with null. TValue is limited to reference types so that null is a
 * valid value.
 */
using System;
using Android.Runtime;
using Mobile.Droid.miriNex.Extensions;
using Core.Binding.Bindings;
using Core.Binding.Bindings.Target;

namespace Mobile.Droid.miriNex.Bindings;

public sealed class AndroidOneWayActionSetToNullAfterBindingBinding<TTarget, TValue> : AndroidOneWayActionBinding<TTarget, TValue> 
    where TTarget : class, IJavaObject 
    where TValue : class 
{
    public AndroidOneWayActionSetToNullAfterBindingBinding(TTarget target, Action<TTarget, TValue> action) : base(target, action)
    {
    }

    protected override void Dispose(bool isDisposing)
    {
        if (isDisposing)
        {
            SetValue(null);
        }

        base.Dispose(isDisposing);
    }
}
