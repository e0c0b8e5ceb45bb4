/*
 * Android flavour of the event-aware property binding that only changes the platform-specific skip
 * check.
 */
using System.Reflection;
using Core.Binding.Bindings.Target;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.CoreBinding
{
    public sealed class AndroidWithEventPropertyInfoTargetBinding : WithEventPropertyInfoTargetBinding
    {
        public AndroidWithEventPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        {
        }

        /// <summary>
        /// The value plays no part in the answer; it is true whenever the target reports
        /// IsDisposedByAndroid.
        /// </summary>
        protected override bool ShouldSkipSetValueForPlatformSpecificReasons(object target, object value)
            => target.IsDisposedByAndroid();
    }
}
