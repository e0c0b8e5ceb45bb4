using System.Text.Json;

namespace Core.Tools.Extensions;

public static class JsonElementExtensions
{
    /// <summary>
    /// Like TryGetProperty, but the name is matched ignoring case. An exact match wins; otherwise
    /// the first property whose name differs only in case. The element must be an object.
    /// </summary>
    public static bool TryGetPropertyCaseInsensitive(this JsonElement element, string propertyName, out JsonElement value)
    {
        if (element.TryGetProperty(propertyName, out value))
        {
            return true;
        }

        foreach (var property in element.EnumerateObject())
        {
            if (string.Equals(property.Name, propertyName, StringComparison.OrdinalIgnoreCase))
            {
                value = property.Value;
                return true;
            }
        }

        value = default;
        return false;
    }
}
