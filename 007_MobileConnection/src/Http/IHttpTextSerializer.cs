/*
 * Converts HTTP message text to bytes for sending, and converts received bytes back into text.
 */
namespace Mobile.Connection.Http;

public interface IHttpTextSerializer
{
    byte[] Serialize(string message);

    string Deserialize(byte[] message);
}
