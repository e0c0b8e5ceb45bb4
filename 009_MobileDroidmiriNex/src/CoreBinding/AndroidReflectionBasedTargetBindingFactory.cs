/*
 * Plugs Android property bindings into the reflection-based factory, so each property binding it
 * creates is an AndroidWithEventPropertyInfoTargetBinding over the given target and property.
 */
using System.Reflection;
using Core.Binding.Bindings.Target;
using Core.Binding.Bindings.Target.Construction;

namespace Mobile.Droid.miriNex.CoreBinding
{
    public sealed class AndroidReflectionBasedTargetBindingFactory : ReflectionBasedTargetBindingFactory
    {
        protected override ITargetBinding CreatePropertyBinding(object target, PropertyInfo targetPropertyInfo)
            => new AndroidWithEventPropertyInfoTargetBinding(target, targetPropertyInfo);
    }
}
