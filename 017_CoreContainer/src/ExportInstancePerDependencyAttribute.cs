namespace Core.Container;

/// <summary>
/// Short form of <c>[Export(InstanceKind.PerDependency, typeof(T))]</c>: every dependency gets a new instance.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public sealed class ExportInstancePerDependencyAttribute : ExportAttribute
{
    public ExportInstancePerDependencyAttribute(params Type[] contracts)
        : base(InstanceKind.PerDependency, contracts)
    {
    }
}
