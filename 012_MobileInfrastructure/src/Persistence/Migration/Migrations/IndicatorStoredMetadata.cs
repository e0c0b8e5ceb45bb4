using System.Collections.Generic;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// What a migration knows about a stored indicator: its type id and the default line styles it
/// must have, in the order they are saved.
/// </summary>
public class IndicatorStoredMetadata
{
    public IndicatorStoredMetadata(string name, List<LineStyleStoredMetadata> lineStyles)
    {
        Name = name;
        LineStyles = lineStyles;
    }

    /// <summary>
    /// The indicator's TypeId as stored (a GUID string).
    /// </summary>
    public string Name { get; }

    public List<LineStyleStoredMetadata> LineStyles { get; }
}
