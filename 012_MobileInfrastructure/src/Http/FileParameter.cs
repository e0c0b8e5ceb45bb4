/*
 * Writes one multipart form-data file part to a stream: a Content-Disposition header with field
 * and file name, a fixed zip content type, a blank line, then the raw file bytes.
 */
using System;
using System.IO;
using System.Text;
using Mobile.Infrastructure.Api.UploadingParameters;

namespace Mobile.Infrastructure.Http
{
    public class FileParameter : IUploadParameter
    {
        private readonly ArraySegment<byte> _data;
        private readonly Encoding _encoding;
        private readonly string _fileName;
        private readonly string _key;

        public FileParameter(string key, string fileName, ArraySegment<byte> data, Encoding encoding)
        {
            _key = key;
            _fileName = fileName;
            _data = data;
            _encoding = encoding;
        }

        public void Write(Stream stream)
        {
            var headerString =
                $"Content-Disposition: form-data; name=\"{_key}\"; filename=\"{_fileName}\"\r\nContent-Type: application/x-zip-compressed\r\n\r\n";
            byte[] header = _encoding.GetBytes(headerString);
            stream.Write(header, 0, header.Length);
            // Writes only the segment's Count bytes starting at its Offset; no boundary or
            // trailing line break is written here.
            stream.Write(_data);
        }
    }
}
