using Core.Domain.Primitives;

namespace Core.AlgoFormat.Bundle;

/// <summary>
/// The framework an algo targets, e.g. NetCore 6.0.
/// </summary>
public sealed class TargetFramework
{
    public TargetFrameworkFamily Family { get; set; }

    public string Version { get; set; }

    public override string ToString()
    {
        return string.IsNullOrEmpty(Version) ? Family.ToString() : $"{Family} {Version}";
    }
}
