/*
 * Names a provider type and exports its data as a string-keyed dictionary.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Performance.Trackers
{
    public interface ITechDataProvider
    {
        string ProviderType { get; }

        IDictionary<string, object> ToDictionary();
    }
}
