using System.Reflection;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// Implements a wide interface of which a test needs a few members: the named properties answer the given values,
/// RegisterCallback keeps its handler for Push (as a connection hands pushed messages to them), SendRequest keeps
/// the request for Sent, a value that is a function of the call's arguments answers what it returns, every other
/// member answers its type's default.
/// </summary>
public class Fake : DispatchProxy
{
    private Dictionary<string, object> _values = new();
    private readonly List<Delegate> _callbacks = new();
    private readonly List<object> _sent = new();

    public static T Of<T>(params (string Member, object Value)[] values) where T : class
    {
        var fake = Create<T, Fake>();
        ((Fake)(object)fake)._values = values.ToDictionary(v => v.Member, v => v.Value);
        return fake;
    }

    public static void Push(object fake, object message)
    {
        foreach (var callback in ((Fake)fake)._callbacks.Where(c => c.Method.GetParameters()[0].ParameterType.IsInstanceOfType(message)).ToList())
        {
            callback.DynamicInvoke(message, string.Empty);
        }
    }

    public static List<object> Sent(object fake) => ((Fake)fake)._sent;

    protected override object Invoke(MethodInfo targetMethod, object[] args)
    {
        if (targetMethod.Name == "RegisterCallback")
        {
            _callbacks.Add((Delegate)args[0]);
        }
        if (targetMethod.Name == "SendRequest")
        {
            _sent.Add(args[0]);
        }
        if (_values.TryGetValue(targetMethod.Name.StartsWith("get_") ? targetMethod.Name[4..] : targetMethod.Name, out var value))
        {
            return value is Func<object[], object> answer ? answer(args) : value;
        }
        var returnType = targetMethod.ReturnType;
        return returnType == typeof(void) || !returnType.IsValueType ? null : Activator.CreateInstance(returnType);
    }
}
