namespace Core.Container;

/// <summary>
/// Marks an export as one instance per lifetime scope. The container has a single scope, so such an
/// export is one shared instance, the same as an export with no kind.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class InstancePerLifetimeScopeAttribute : Attribute
{
}
