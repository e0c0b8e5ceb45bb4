/*
 * Converts HTTP text to bytes and back using UTF-8, with no framing of its own.
 */
using System.Text;
using Core.Container;

namespace Mobile.Connection.Http;

[Export(typeof(IHttpTextSerializer))]
public sealed class HttpTextSerializer : IHttpTextSerializer
{
    public byte[] Serialize(string message) => Encoding.UTF8.GetBytes(message);

    public string Deserialize(byte[] message) => Encoding.UTF8.GetString(message);
}
