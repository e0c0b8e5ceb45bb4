/*
 * Renders any IBrokerConfiguration as JSON text for logging.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;

namespace Core.BrokerConfiguration;

[SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
[SuppressMessage("ReSharper", "MemberCanBeInternal")]
public static class BrokerConfigurationExtensions
{
    public static string ToLogString(this IBrokerConfiguration self)
    {
        // The inferred type is the interface, so only its properties are written.
        return JsonSerializer.Serialize(self);
    }
}
