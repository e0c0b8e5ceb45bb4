using System.Reflection;
using Core.Binding.Bindings.Target;
using Core.Binding.Exceptions;

namespace Core.Binding.Bindings.Target.Construction;

/// <summary>
/// Finds the named member on the target: a public property gives a property binding (see
/// <see cref="CreatePropertyBinding"/>), a public event gives a binding that runs the bound command
/// when the event is raised.
/// </summary>
public class ReflectionBasedTargetBindingFactory : IReflectionBasedTargetBindingFactory
{
    public ITargetBinding CreateBinding(object target, string targetName)
    {
        if (target == null)
            throw new ArgumentNullException(nameof(target));
        if (string.IsNullOrEmpty(targetName))
            throw new ArgumentException("A target member name is required", nameof(targetName));

        var propertyInfo = FindProperty(target.GetType(), targetName);
        if (propertyInfo != null)
            return CreatePropertyBinding(target, propertyInfo);

        var eventInfo = target.GetType().GetEvent(targetName, BindingFlags.Instance | BindingFlags.Public);
        if (eventInfo != null && EventHandlerFactory.CanCreate(eventInfo.EventHandlerType))
            return new EventNameTargetBinding(target, eventInfo);

        throw new BindingCoreException($"{target.GetType().FullName} has no public property or event '{targetName}'");
    }

    protected virtual ITargetBinding CreatePropertyBinding(object target, PropertyInfo targetPropertyInfo)
    {
        return new WithEventPropertyInfoTargetBinding(target, targetPropertyInfo);
    }

    /// <summary>
    /// The most derived declaration wins where a property is redeclared with "new".
    /// </summary>
    private static PropertyInfo FindProperty(Type type, string name)
    {
        for (var current = type; current != null; current = current.BaseType)
        {
            var property = current.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (property != null && property.GetIndexParameters().Length == 0)
                return property;
        }

        // Explicit interface implementations and interface-only properties.
        return type.GetInterfaces()
            .Select(i => i.GetProperty(name, BindingFlags.Instance | BindingFlags.Public))
            .FirstOrDefault(p => p != null && p.GetIndexParameters().Length == 0);
    }
}
