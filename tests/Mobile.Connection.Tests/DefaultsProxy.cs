using System.Reflection;

namespace Mobile.Connection.Tests;

/// <summary>
/// Implements any interface with every member answering its type's default (false, 0, null), so
/// a test can hand out wide configuration interfaces of which it needs only a switch or two off.
/// </summary>
public class DefaultsProxy : DispatchProxy
{
    public static T Create<T>() where T : class => Create<T, DefaultsProxy>();

    protected override object Invoke(MethodInfo targetMethod, object[] args)
    {
        var returnType = targetMethod.ReturnType;
        return returnType == typeof(void) || !returnType.IsValueType ? null : Activator.CreateInstance(returnType);
    }
}
