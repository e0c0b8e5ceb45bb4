namespace Core.Container;

/// <summary>
/// Marks a class that the container creates. The exported types are the contracts it is resolved by;
/// with none given, the class is exported as itself and as its interfaces.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public class ExportAttribute : Attribute
{
    private Type[] _exportedTypes = [];

    public ExportAttribute()
    {
    }

    public ExportAttribute(InstanceKind instanceKind)
    {
        Kind = instanceKind;
    }

    public ExportAttribute(Type withPublicInterfaces)
    {
        _exportedTypes = [withPublicInterfaces];
    }

    public ExportAttribute(params Type[] ofTypes)
    {
        _exportedTypes = ofTypes ?? [];
    }

    public ExportAttribute(InstanceKind instanceKind, Type keyType)
    {
        Kind = instanceKind;
        _exportedTypes = [keyType];
    }

    public ExportAttribute(InstanceKind instanceKind, params Type[] contract)
    {
        Kind = instanceKind;
        _exportedTypes = contract ?? [];
    }

    public ExportAttribute(Type nonSharedType, InstanceKind kind = InstanceKind.PerDependency)
    {
        Kind = kind;
        _exportedTypes = [nonSharedType];
    }

    public ExportAttribute(LifetimeScope lifetimeScope, Type nonSharedType)
    {
        Kind = lifetimeScope == LifetimeScope.Transient ? InstanceKind.PerDependency : InstanceKind.SingleInstance;
        _exportedTypes = [nonSharedType];
    }

    public ExportAttribute(Type type, Type secondType, InstanceKind kind)
    {
        Kind = kind;
        _exportedTypes = [type, secondType];
    }

    public ExportAttribute(ExportKind exportKind, Type type)
    {
        Kind = exportKind == ExportKind.Auto ? InstanceKind.SingleInstance : InstanceKind.PerDependency;
        _exportedTypes = [type];
    }

    public InstanceKind Kind { get; set; }

    public InstanceKind InstanceKind
    {
        get => Kind;
        set => Kind = value;
    }

    public Type As
    {
        get => _exportedTypes.FirstOrDefault();
        set => _exportedTypes = [.. _exportedTypes, value];
    }

    public Type ImplementingType
    {
        get => _exportedTypes.FirstOrDefault();
        set => _exportedTypes = [.. _exportedTypes, value];
    }

    public Type[] ExportAs
    {
        get => _exportedTypes;
        set => _exportedTypes = [.. _exportedTypes, .. value];
    }

    public Type[] ExportedTypes
    {
        get => _exportedTypes;
        set => _exportedTypes = [.. _exportedTypes, .. value];
    }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public class ExportAttribute<T> : ExportAttribute
{
    /// <summary>
    /// Exported as T, a new instance for each dependency: the pages exported so are made anew each time they open.
    /// </summary>
    public ExportAttribute() : base(typeof(T), InstanceKind.PerDependency)
    {
    }

    public ExportAttribute(InstanceKind instanceKind) : base(instanceKind, typeof(T))
    {
    }
}

/// <summary>
/// Short names for instance kinds: <c>[Export(Is.Singleton, typeof(IX))]</c>.
/// </summary>
public static class Is
{
    public const InstanceKind Singleton = InstanceKind.Singleton;
    public const InstanceKind InstancePerScope = InstanceKind.PerDependency;
}

public static class SingleInstance
{
    public const InstanceKind Instance = InstanceKind.SingleInstance;
}

public enum ExportKind
{
    Auto,
    PerDependency
}
