/*
 * Writes one multipart form-data text field to a stream: a Content-Disposition header naming the
 * field, a blank line, then the value, all encoded with the given encoding.
 */
using System.IO;
using System.Text;
using Mobile.Infrastructure.Api.UploadingParameters;

namespace Mobile.Infrastructure.Http
{
    public class KeyValueParameter : IUploadParameter
    {
        private readonly Encoding _encoding;
        private readonly string _key;
        private readonly string _value;

        public KeyValueParameter(string key, string value, Encoding encoding)
        {
            _key = key;
            _value = value;
            _encoding = encoding;
        }

        public void Write(Stream stream)
        {
            // No boundary and no trailing line break are added, so the value ends the written
            // bytes.
            var textHeader = $"Content-Disposition: form-data; name=\"{_key}\";\r\n\r\n{_value}";
            byte[] data = _encoding.GetBytes(textHeader);
            stream.Write(data, 0, data.Length);
        }
    }
}
