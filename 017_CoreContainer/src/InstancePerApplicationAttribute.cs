namespace Core.Container;

/// <summary>
/// Marks an export as one instance for the whole application. The container builds one instance of
/// such an export and shares it, the same as an export with no kind.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class InstancePerApplicationAttribute : Attribute
{
}
