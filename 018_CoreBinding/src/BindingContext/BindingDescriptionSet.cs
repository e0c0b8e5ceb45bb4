using Core.Binding.Bindings;
using Core.Binding.Bindings.Target;
using Core.Binding.Bindings.Target.Construction;
using Core.Binding.Exceptions;
using Core.Binding.IoC;

namespace Core.Binding.BindingContext;

/// <summary>
/// Collects the bindings a view describes for its view model, then <see cref="Apply"/> creates them
/// on the binding context of the owning view, with its current data context as source. The bindings
/// follow later data context changes and end when the context clears its bindings.
/// </summary>
public class BindingDescriptionSet<TOwningTarget, TSource>
    where TOwningTarget : class, IBindingContextOwner
{
    private readonly List<BindingDescription> _descriptions = new();

    public BindingDescriptionSet(TOwningTarget owner)
    {
        Owner = owner ?? throw new ArgumentNullException(nameof(owner));
    }

    public TOwningTarget Owner { get; }

    public FluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget target)
        where TChildTarget : class
    {
        if (target == null)
            throw new ArgumentNullException(nameof(target));

        var description = new BindingDescription(target);
        _descriptions.Add(description);
        return new FluentBindingDescription<TChildTarget, TSource>(description);
    }

    /// <summary>
    /// Creates every described binding. Descriptions are applied once: a second Apply creates only
    /// those added since.
    /// </summary>
    public void Apply()
    {
        var bindingContext = Owner.BindingContext
                             ?? throw new BindingCoreException($"{Owner.GetType().FullName} has no binding context");

        var descriptions = _descriptions.ToArray();
        _descriptions.Clear();

        foreach (var description in descriptions)
        {
            var binding = new DataBinding(description, CreateTargetBinding(description));
            bindingContext.RegisterBinding(binding);
            binding.DataContext = bindingContext.DataContext;
        }
    }

    private static ITargetBinding CreateTargetBinding(BindingDescription description)
    {
        if (description.Sources.Count == 0)
            throw new BindingCoreException($"A binding of {description.Target.GetType().FullName} has no source: call To or ByCombining");

        if (description.TargetBindingFactory != null)
            return description.TargetBindingFactory(description.Target)
                   ?? throw new BindingCoreException($"The target binding factory for {description.Target.GetType().FullName} returned null");

        if (string.IsNullOrEmpty(description.TargetName))
            throw new BindingCoreException($"A binding of {description.Target.GetType().FullName} has no target: call For or ForTargetBindingFactory");

        var factory = Mvx.TryResolve<IReflectionBasedTargetBindingFactory>(out var registered)
            ? registered
            : DefaultTargetBindingFactory;

        return factory.CreateBinding(description.Target, description.TargetName);
    }

    private static readonly IReflectionBasedTargetBindingFactory DefaultTargetBindingFactory = new ReflectionBasedTargetBindingFactory();
}
