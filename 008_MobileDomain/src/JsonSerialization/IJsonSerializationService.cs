/*
 * Serializes values to strings and reads them back, by a generic type or a runtime Type.
 */
namespace Mobile.Domain.JsonSerialization;

public interface IJsonSerializationService
{
    string Serialize<T>(T content);
                
    T Deserialize<T>(string serializedContent);
                
    object Deserialize(string serializedContent, System.Type contentType);
}
