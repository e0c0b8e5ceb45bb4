namespace Core.Container;

/// <summary>
/// How long an export lives: Transient makes one instance per dependency, Singleton one for the container.
/// </summary>
public enum LifetimeScope
{
    Transient,
    Singleton
}
