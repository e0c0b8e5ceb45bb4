/*
 * Base for converting bindings on Android targets. It tells the converting base to skip a value
 * whenever IsDisposedByAndroid reports the target disposed, so no value is written to such a
 * target.
 */
using Android.Runtime;
using Mobile.Droid.miriNex.Extensions;
using Core.Binding.Bindings;
using Core.Binding.Bindings.Target;

namespace Mobile.Droid.miriNex.Bindings
{
    public abstract class AndroidTargetBinding<TTarget, TValue> : ConvertingTargetBinding<TTarget, TValue>
        where TTarget : class
    {
        protected AndroidTargetBinding(TTarget target) : base(target)
        {
        }

        protected override bool ShouldSkipSetValueForPlatformSpecificReasons(TTarget target, TValue value)
        {
            return target.IsDisposedByAndroid();
        }
    }
}
