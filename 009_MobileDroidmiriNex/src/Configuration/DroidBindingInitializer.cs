/*
 * Registers the Android binding services with the Mvx container: a binding context type registered
 * by type, plus one shared context stack and one shared reflection-based target binding factory.
 */
using Core.Binding;
using Core.Binding.BindingContext;
using Core.Binding.Exceptions;
using Core.Binding.Bindings.Target.Construction;
using Core.Binding.IoC;
using Mobile.Droid.miriNex.CoreBinding;
using Mobile.Droid.miriNex.CoreBinding.Binding;

namespace Mobile.Droid.miriNex.Configuration;

public class DroidBindingInitializer : IBindingInitializer
{
    private bool _initialized;
    
    public void Initialize()
    {
        // A second Initialize call on the same instance throws BindingCoreException, so each
        // initializer registers its services at most once.
        if (_initialized)
            throw new BindingCoreException("Cannot start - initialized");
        _initialized = true;

        Mvx.RegisterType<IBindingContext, TaskBasedBindingContext>();
        Mvx.RegisterSingleton<IBindingContextStack<IAndroidBindingContext>>(new BindingContextStack<IAndroidBindingContext>());
        Mvx.RegisterSingleton<IReflectionBasedTargetBindingFactory>(new AndroidReflectionBasedTargetBindingFactory());
    }
}
