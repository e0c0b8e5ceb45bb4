using Core.Binding.Bindings.Target;

namespace Core.Binding.Bindings.Target.Construction;

/// <summary>
/// Creates the target binding for a target member named in a binding description.
/// </summary>
public interface IReflectionBasedTargetBindingFactory
{
    ITargetBinding CreateBinding(object target, string targetName);
}
