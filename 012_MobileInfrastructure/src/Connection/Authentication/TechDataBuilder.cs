/*
 * Collects tech-data key/value pairs in a private dictionary seeded from a copy of the given
 * fields and serializes them into a JSON object string; EnrichFrom copies every pair from an
 * ITechDataProvider into a builder and returns it for chaining.
 */
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Performance.Trackers;
using System.Collections.Generic;
using System.Text.Json;

namespace Mobile.Infrastructure.Connection.Authentication;

public class TechDataBuilder: ITechDataBuilder
{
    private readonly Dictionary<string, object> _techFields;

    public TechDataBuilder(Dictionary<string, object> techFields)
    {
        // Copied so that Add never changes the caller's seed dictionary.
        _techFields = new Dictionary<string, object> (techFields);
    }

    public void Add(string key, object value)
    {
        // Throws ArgumentException when the key already exists, including keys from the seed.
        _techFields.Add(key, value);
    }

    public string BuildJsonString()
    {
        return JsonSerializer.Serialize(_techFields, _jsonSerializerOptions);
    }

    /// <summary>
    /// PropertyNameCaseInsensitive affects only reading JSON; keys are written exactly as stored.
    /// </summary>
    private readonly JsonSerializerOptions _jsonSerializerOptions = new ()
    {
        PropertyNameCaseInsensitive = true
    };
}

public static class TechDataBuilderExtensions
{
    public static ITechDataBuilder EnrichFrom(
        this ITechDataBuilder builder,
        ITechDataProvider techDataProvider)
    {
        foreach (var keyValue in techDataProvider.ToDictionary())
        {
            builder.Add(keyValue.Key, keyValue.Value);
        }

        return builder;
    }
}
