namespace Core.AlgoFormat.Bundle;

/// <summary>
/// A type the algo declares: its full name and the algo base it derives from (Robot, Indicator or
/// Plugin).
/// </summary>
public sealed class BundleType
{
    public string FullName { get; set; }

    public string BaseType { get; set; }

    public override string ToString()
    {
        return $"{FullName} : {BaseType}";
    }
}
