using System.Reflection;

// Several tests set the main thread's static services (thread asserts, dispatchers): the tests of this assembly run one
// after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mobile.ViewModels.Tests;

/// <summary>
/// Implements a wide interface of which a test needs only a few members: the named properties and
/// methods answer the given values (a Func&lt;object[], object&gt; is called with the arguments), every
/// other member its type's default (false, 0, null).
/// </summary>
public class Stub : DispatchProxy
{
    private Dictionary<string, object> _values = new();

    public static T Of<T>(params (string Member, object Value)[] values) where T : class
    {
        var stub = Create<T, Stub>();
        ((Stub)(object)stub)._values = values.ToDictionary(v => v.Member, v => v.Value);
        return stub;
    }

    protected override object Invoke(MethodInfo targetMethod, object[] args)
    {
        if (_values.TryGetValue(targetMethod.Name.StartsWith("get_") ? targetMethod.Name[4..] : targetMethod.Name, out var value))
        {
            return value is Func<object[], object> answer ? answer(args) : value;
        }
        var returnType = targetMethod.ReturnType;
        return returnType == typeof(void) || !returnType.IsValueType ? null : Activator.CreateInstance(returnType);
    }
}
