namespace Core.Container;

public static class InstanceKindExtensions
{
    private static readonly string[] _perDependencyMarks =
        ["Transient", "PerDependency", "New", "Multi", "PerResolve", "PerRequest", "PerInjection", "PerImport", "PerResolution", "PerLoad"];

    /// <summary>
    /// True where the container creates a new instance for each dependency; every other kind is one shared instance.
    /// The container opens no lifetime scopes: a page resolved for each navigation is its own scope, so one instance per
    /// lifetime scope (or per child lifetime scope, such as a trade app's watchlist tab) is one per resolve.
    /// </summary>
    public static bool IsPerDependency(this InstanceKind kind)
    {
        var name = kind.ToString();
        return kind is InstanceKind.Factory or InstanceKind.FactoryMethod or InstanceKind.FactoryWithLifetimeScope
                   or InstanceKind.Dependency or InstanceKind.Registered or InstanceKind.ViewModel or InstanceKind.Unique or InstanceKind.AlwaysNew or InstanceKind.AutoResolve
                   or InstanceKind.PerLifetimeScope or InstanceKind.SingleInstancePerChildLifetimeScope
               || _perDependencyMarks.Any(m => name.Contains(m, StringComparison.OrdinalIgnoreCase));
    }
}
