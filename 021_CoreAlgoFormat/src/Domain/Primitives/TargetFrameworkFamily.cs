namespace Core.Domain.Primitives;

/// <summary>
/// The .NET family an algo was built for.
/// </summary>
public enum TargetFrameworkFamily
{
    Unknown = 0,
    NetFramework = 1,
    NetCore = 2,
}
