using System.Linq.Expressions;
using System.Reflection;

namespace Core.Binding.Bindings.Target;

/// <summary>
/// Builds a handler of any event type whose delegate returns void, which calls an action and
/// ignores the event's arguments.
/// </summary>
internal static class EventHandlerFactory
{
    public static bool CanCreate(Type eventHandlerType)
    {
        var invoke = eventHandlerType?.GetMethod("Invoke");
        return invoke != null && invoke.ReturnType == typeof(void);
    }

    public static Delegate Create(Type eventHandlerType, Action action)
    {
        var invoke = eventHandlerType.GetMethod("Invoke")!;
        var parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
        var body = Expression.Invoke(Expression.Constant(action));
        return Expression.Lambda(eventHandlerType, body, parameters).Compile();
    }
}
