using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.Infrastructure.Server.QualityStatistics;

/// <summary>
/// Builds the query part of a URL ("a=1&amp;b=x%20y") from pairs in the order they were added. Keys and
/// values are escaped; a null value gives an empty one ("u=").
/// </summary>
public sealed class QueryStringBuilder
{
    private readonly List<KeyValuePair<string, string>> _parameters = new();

    public QueryStringBuilder Add(string key, string value)
    {
        _parameters.Add(new KeyValuePair<string, string>(key, value));
        return this;
    }

    public override string ToString() =>
        string.Join("&", _parameters.Select(p => $"{Uri.EscapeDataString(p.Key)}={Uri.EscapeDataString(p.Value ?? string.Empty)}"));
}
