namespace Core.AlgoFormat.Compose;

/// <summary>
/// How a legacy algo (bare assembly) is read into a bundle. Null reads it as it is, with no
/// metadata of its own.
/// </summary>
public sealed class LegacyComposeOptions
{
    public static readonly LegacyComposeOptions Null = new(null, null);

    public LegacyComposeOptions(string name, string version)
    {
        Name = name;
        Version = version;
    }

    public string Name { get; }

    public string Version { get; }
}
