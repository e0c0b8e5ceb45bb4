using System.Collections.Concurrent;
using System.Reflection;

namespace Core.Container;

/// <summary>
/// Creates the classes that carry <see cref="ExportAttribute"/>, filling their constructors with other exports,
/// <see cref="Lazy{T}"/>, <see cref="Func{TResult}"/> and <see cref="Func{T,TResult}"/> factories (whose arguments fill
/// the parameters of the same type), sequences of every export of a contract, and hand-written factory interfaces.
/// </summary>
public sealed class ExportContainer
{
    private sealed record Registration(Type Implementation, bool PerDependency, Func<ExportContainer, object> Create);

    private readonly ConcurrentDictionary<Type, List<Registration>> _registrations = new();
    private readonly ConcurrentDictionary<Registration, Lazy<object>> _singletons = new();
    private readonly List<Registration> _inOrder = [];
    private readonly List<(Type BaseType, Func<Type, object> Get)> _sources = [];
    private readonly object _registrationLock = new();

    public ExportContainer(IEnumerable<Assembly> assemblies)
    {
        foreach (var assembly in assemblies.Distinct())
        {
            foreach (var type in SafeTypes(assembly).Where(t => t.IsClass && !t.IsAbstract))
            {
                foreach (var export in type.GetCustomAttributes<ExportAttribute>(false))
                {
                    Register(type, export);
                }
            }
            foreach (var module in SafeTypes(assembly))
            {
                foreach (var register in module.GetCustomAttributesData().Where(a => a.AttributeType.FullName == "StrongInject.RegisterAttribute"))
                {
                    RegisterModuleEntry(register);
                }
            }
        }
        RegisterInstance(this);
    }

    public void RegisterInstance<T>(T instance) => RegisterInstance(typeof(T), instance);

    public void RegisterInstance(Type contract, object instance) =>
        Add(contract, new Registration(instance.GetType(), false, _ => instance));

    /// <summary>
    /// Classes of a base type whose instances a service of the program keeps (e.g. the persisted mementos): every
    /// constructor that takes such a class, and is not given an export of it, receives the one that the service keeps.
    /// </summary>
    public void RegisterSource(Type baseType, Func<Type, object> get) => _sources.Add((baseType, get));

    public T Resolve<T>() => (T)Resolve(typeof(T));

    public object Resolve(Type contract) =>
        TryResolve(contract, [], out var instance)
            ? instance
            : throw new InvalidOperationException($"Nothing is exported as {contract.FullName}");

    /// <summary>
    /// True when the contract is exported (or its open generic is), or it is a sequence of an exported contract.
    /// </summary>
    public bool IsRegistered(Type contract) => _registrations.ContainsKey(contract)
        || (contract.IsGenericType && (_registrations.ContainsKey(contract.GetGenericTypeDefinition())
            || (contract.GetGenericTypeDefinition() == typeof(IEnumerable<>) && _registrations.ContainsKey(contract.GetGenericArguments()[0]))));

    /// <summary>
    /// True when the contract is exported as one shared instance, which the container keeps (so whoever resolved it
    /// does not dispose it); false for a new instance per dependency or a contract nothing exports.
    /// </summary>
    public bool IsShared(Type contract) => _registrations.TryGetValue(contract, out var registrations) && !registrations[^1].PerDependency;

    private static IEnumerable<Type> SafeTypes(Assembly assembly)
    {
        try
        {
            return assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException e)
        {
            return e.Types.Where(t => t != null);
        }
    }

    private void Register(Type type, ExportAttribute export)
    {
        var contracts = export.ExportedTypes.Where(c => c != null).ToArray();
        if (contracts.Length == 0)
        {
            contracts = [type, .. type.GetInterfaces().Where(i => i.IsPublic || i.IsNestedPublic)];
        }
        var registration = new Registration(type, export.Kind.IsPerDependency(), c => c.CreateInstance(type, []));
        foreach (var contract in contracts.Distinct())
        {
            Add(contract.IsGenericType && type.IsGenericTypeDefinition ? contract.GetGenericTypeDefinition() : contract, registration);
        }
    }

    /// <summary>
    /// A StrongInject module's <c>[Register(typeof(Implementation), Scope, typeof(Contract)...)]</c>: registered like an
    /// export; Scope.InstancePerDependency makes a new instance for each dependency, any other scope one instance.
    /// </summary>
    private void RegisterModuleEntry(CustomAttributeData register)
    {
        var arguments = register.ConstructorArguments;
        if (arguments.Count == 0 || arguments[0].Value is not Type type || type.IsAbstract)
        {
            return;
        }
        var perDependency = arguments.Any(a => a.ArgumentType.FullName == "StrongInject.Scope" && Enum.GetName(a.ArgumentType, a.Value) == "InstancePerDependency");
        var contracts = arguments.Where(a => a.ArgumentType == typeof(Type[]))
            .SelectMany(a => (IEnumerable<CustomAttributeTypedArgument>)a.Value)
            .Select(a => (Type)a.Value)
            .ToList();
        if (contracts.Count == 0)
        {
            contracts.Add(type);
        }
        var registration = new Registration(type, perDependency, c => c.CreateInstance(type, []));
        foreach (var contract in contracts.Distinct())
        {
            Add(contract.IsGenericType && type.IsGenericTypeDefinition ? contract.GetGenericTypeDefinition() : contract, registration);
        }
    }

    private void Add(Type contract, Registration registration)
    {
        lock (_registrationLock)
        {
            var list = _registrations.GetOrAdd(contract, _ => []);
            list.Add(registration);
            _inOrder.Add(registration);
        }
    }

    private object Instance(Registration registration) =>
        registration.PerDependency
            ? registration.Create(this)
            : _singletons.GetOrAdd(registration, r => new Lazy<object>(() => r.Create(this))).Value;

    private bool TryResolve(Type contract, object[] arguments, out object instance)
    {
        if (_registrations.TryGetValue(contract, out var registrations))
        {
            instance = Instance(registrations[^1]);
            return true;
        }
        if (contract.IsGenericType)
        {
            var definition = contract.GetGenericTypeDefinition();
            var typeArguments = contract.GetGenericArguments();
            if (definition == typeof(Lazy<>))
            {
                instance = CreateLazy(typeArguments[0]);
                return true;
            }
            if (definition.FullName!.StartsWith("System.Func`", StringComparison.Ordinal))
            {
                instance = CreateFactoryDelegate(contract, typeArguments);
                return true;
            }
            if (definition == typeof(IEnumerable<>) || definition == typeof(IReadOnlyCollection<>) || definition == typeof(IReadOnlyList<>))
            {
                instance = ResolveAll(typeArguments[0]);
                return true;
            }
            if (_registrations.TryGetValue(definition, out var open))
            {
                var implementation = open[^1].Implementation.MakeGenericType(typeArguments);
                var registration = new Registration(implementation, open[^1].PerDependency, c => c.CreateInstance(implementation, []));
                Add(contract, registration);
                instance = Instance(registration);
                return true;
            }
        }
        if (contract.IsArray)
        {
            instance = ResolveAll(contract.GetElementType());
            return true;
        }
        if (contract.IsInterface && contract.Name.Split('`')[0].EndsWith("Factory", StringComparison.Ordinal) && contract.GetMethods().Length > 0
            && contract.GetMethods().All(m => m.ReturnType != typeof(void)))
        {
            var proxy = FactoryProxy.Create(contract, this);
            Add(contract, new Registration(proxy.GetType(), false, _ => proxy));
            instance = proxy;
            return true;
        }
        var source = _sources.FirstOrDefault(s => s.BaseType.IsAssignableFrom(contract));
        if (source.Get != null && !contract.IsAbstract && !contract.IsInterface)
        {
            instance = source.Get(contract);
            return true;
        }
        if (!contract.IsAbstract && !contract.IsInterface && !contract.IsPrimitive && contract != typeof(string)
            && contract.Assembly != typeof(object).Assembly && contract.GetConstructors().Length > 0)
        {
            instance = CreateInstance(contract, arguments);
            return true;
        }
        instance = null;
        return false;
    }

    /// <summary>
    /// Every export whose class is an element type, under whichever contract it was exported, in the order registered.
    /// </summary>
    private Array ResolveAll(Type elementType)
    {
        Registration[] registrations;
        lock (_registrationLock)
        {
            registrations = _inOrder.Where(r => elementType.IsAssignableFrom(r.Implementation)).DistinctBy(r => r.Implementation).ToArray();
        }
        var items = registrations.Select(Instance).ToArray();
        var array = Array.CreateInstance(elementType, items.Length);
        Array.Copy(items, array, items.Length);
        return array;
    }

    private object CreateLazy(Type valueType)
    {
        var factory = typeof(ExportContainer).GetMethod(nameof(MakeLazy), BindingFlags.NonPublic | BindingFlags.Instance)!.MakeGenericMethod(valueType);
        return factory.Invoke(this, []);
    }

    private Lazy<T> MakeLazy<T>() => new(() => (T)Resolve(typeof(T)), LazyThreadSafetyMode.ExecutionAndPublication);

    private Delegate CreateFactoryDelegate(Type delegateType, Type[] typeArguments)
    {
        var parameters = typeArguments[..^1].Select(System.Linq.Expressions.Expression.Parameter).ToArray();
        var body = System.Linq.Expressions.Expression.Convert(
            System.Linq.Expressions.Expression.Call(
                System.Linq.Expressions.Expression.Constant(this),
                typeof(ExportContainer).GetMethod(nameof(CreateWithArguments), BindingFlags.NonPublic | BindingFlags.Instance)!,
                System.Linq.Expressions.Expression.Constant(typeArguments[^1]),
                System.Linq.Expressions.Expression.NewArrayInit(typeof(object),
                    parameters.Select(p => System.Linq.Expressions.Expression.Convert(p, typeof(object))))),
            typeArguments[^1]);
        return System.Linq.Expressions.Expression.Lambda(delegateType, body, parameters).Compile();
    }

    /// <summary>
    /// A factory call: with no arguments it resolves the contract; with arguments it creates a new instance of the
    /// exported class (or of the exported generic class closed over the contract's type arguments) whose constructor
    /// takes them.
    /// </summary>
    internal object CreateWithArguments(Type contract, object[] arguments)
    {
        if (arguments.Length == 0)
        {
            return _registrations.TryGetValue(contract, out var registrations) && registrations[^1].PerDependency
                ? Instance(registrations[^1])
                : _registrations.ContainsKey(contract) ? Resolve(contract) : CreateInstance(contract, []);
        }
        var implementation = _registrations.TryGetValue(contract, out var found) ? found[^1].Implementation
            : contract.IsGenericType && _registrations.TryGetValue(contract.GetGenericTypeDefinition(), out var open)
                ? open[^1].Implementation.MakeGenericType(contract.GetGenericArguments())
                : contract;
        return CreateInstance(implementation, arguments);
    }

    private object CreateInstance(Type type, object[] arguments)
    {
        var constructor = type.GetConstructors()
            .OrderByDescending(c => c.GetParameters().Length)
            .FirstOrDefault() ?? throw new InvalidOperationException($"{type.FullName} has no public constructor");
        var unused = arguments.ToList();
        var values = constructor.GetParameters().Select(p =>
        {
            var argument = unused.FirstOrDefault(a => a != null && p.ParameterType.IsInstanceOfType(a));
            if (argument != null)
            {
                unused.Remove(argument);
                return argument;
            }
            if (TryResolve(p.ParameterType, [], out var value))
            {
                return value;
            }
            // A null the factory handed in fills a parameter that takes null (e.g. a long? plugin id).
            if ((!p.ParameterType.IsValueType || Nullable.GetUnderlyingType(p.ParameterType) != null) && unused.Remove(null))
            {
                return null;
            }
            if (p.HasDefaultValue)
            {
                return p.DefaultValue;
            }
            throw new InvalidOperationException($"{type.FullName} needs {p.ParameterType.FullName} ({p.Name}), which nothing exports");
        }).ToArray();
        return constructor.Invoke(values);
    }

    /// <summary>
    /// Implements a hand-written factory interface: each method creates its return type from its arguments.
    /// </summary>
    public class FactoryProxy : DispatchProxy
    {
        private ExportContainer _container;

        internal static object Create(Type factoryInterface, ExportContainer container)
        {
            var proxy = typeof(DispatchProxy).GetMethod(nameof(DispatchProxy.Create), 2, [])!
                .MakeGenericMethod(factoryInterface, typeof(FactoryProxy)).Invoke(null, []);
            ((FactoryProxy)proxy)._container = container;
            return proxy;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args) =>
            _container.CreateWithArguments(targetMethod!.ReturnType, args ?? []);
    }
}
