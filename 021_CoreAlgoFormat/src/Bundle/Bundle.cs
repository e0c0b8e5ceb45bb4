using System.Collections.Generic;

namespace Core.AlgoFormat.Bundle;

/// <summary>
/// Metadata stored at the head of a bundle: what the algo is, what it targets and which types it
/// declares.
/// </summary>
public sealed class Bundle
{
    public string Name { get; set; }

    public string Version { get; set; }

    public TargetFramework TargetFramework { get; set; } = new();

    public List<BundleType> Types { get; set; } = new();
}
