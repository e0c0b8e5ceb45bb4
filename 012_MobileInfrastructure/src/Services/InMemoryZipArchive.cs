/*
 * Builds a ZIP archive entirely in memory: entries are compressed into a memory stream, and
 * CloseAndGetBuffer finishes the archive and exposes the written bytes. Every public method throws
 * ObjectDisposedException after Dispose, including a second Dispose.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Mobile.Infrastructure.Api.Services;

namespace Mobile.Infrastructure.Services
{
    public class InMemoryZipArchive : IInMemoryZipArchive, IDisposable
    {
        private readonly MemoryStream _baseOutputStream;
        private readonly ZipArchive _zipStream;
        private bool _disposed;

        public InMemoryZipArchive()
        {
            _baseOutputStream = new MemoryStream();
            // The archive leaves the memory stream open, so disposing the archive in
            // CloseAndGetBuffer writes the ZIP ending and keeps the stream readable.
            _zipStream = new ZipArchive(_baseOutputStream, ZipArchiveMode.Create, true, Encoding.UTF8);
        }

        public void AddStringData(string entryName, string data, Encoding encoding)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(InMemoryZipArchive));
            }

            AddFile(entryName, encoding.GetBytes(data));
        }

        public void AddFile(string entryName, byte[] data)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(InMemoryZipArchive));
            }

            var entry = _zipStream.CreateEntry(entryName, CompressionLevel.Optimal);

            // The entry stream is closed at method end, before any next entry is created.
            using var stream = entry.Open();
            stream.Write(data);
        }

        public ArraySegment<byte> CloseAndGetBuffer()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(InMemoryZipArchive));
            }

            // After this, adding entries fails because the archive object is disposed.
            _zipStream.Dispose();
            var contentLength = checked((int)_baseOutputStream.Position);

            // GetBuffer can be longer than the data, so the segment is cut to Position; the
            // checked cast throws if the archive exceeds int.MaxValue bytes.
            return new ArraySegment<byte>(_baseOutputStream.GetBuffer(), 0, contentLength);
        }

        public void Dispose()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(InMemoryZipArchive));
            }

            _disposed = true;

            _zipStream.Dispose();
            _baseOutputStream.Dispose();
        }
    }
}
