using System.Collections.Concurrent;
using Core.Binding.Exceptions;

namespace Core.Binding.IoC;

/// <summary>
/// The small registry the binding layer resolves its platform parts from (binding context type,
/// binding context stack, target binding factory). A platform fills it once at start.
/// </summary>
public static class Mvx
{
    private static readonly ConcurrentDictionary<Type, Func<object>> _registrations = new();

    /// <summary>
    /// Each resolve of <typeparamref name="TInterface"/> creates a new <typeparamref name="TType"/>.
    /// </summary>
    public static void RegisterType<TInterface, TType>()
        where TInterface : class
        where TType : class, TInterface, new()
    {
        _registrations[typeof(TInterface)] = () => new TType();
    }

    /// <summary>
    /// Every resolve of <typeparamref name="TInterface"/> gives <paramref name="instance"/>.
    /// </summary>
    public static void RegisterSingleton<TInterface>(TInterface instance)
        where TInterface : class
    {
        if (instance == null)
            throw new ArgumentNullException(nameof(instance));

        _registrations[typeof(TInterface)] = () => instance;
    }

    public static bool CanResolve<T>() where T : class
    {
        return _registrations.ContainsKey(typeof(T));
    }

    public static bool TryResolve<T>(out T resolved) where T : class
    {
        if (_registrations.TryGetValue(typeof(T), out var create))
        {
            resolved = (T)create();
            return true;
        }

        resolved = null;
        return false;
    }

    public static T Resolve<T>() where T : class
    {
        if (TryResolve<T>(out var resolved))
            return resolved;

        throw new BindingCoreException($"{typeof(T).FullName} is not registered");
    }
}
