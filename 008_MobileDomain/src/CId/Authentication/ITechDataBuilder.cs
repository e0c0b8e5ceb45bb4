/*
 * Collects key-value pairs and serialises them into a single JSON string.
 */
namespace Mobile.Domain.CId.Authentication;

public interface ITechDataBuilder
{
    void Add(string key, object value);

    public string BuildJsonString();
}
