/*
 * Creates in-memory zip archives holding one binary or text file, and inflates zlib-wrapped
 * deflate data into bytes. The archive methods add a single entry and return the buffer obtained
 * when the archive closes. The transient export gives each resolution a new instance.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Infrastructure.Api.Services;

namespace Mobile.Infrastructure.Services
{
	[Export(typeof(IZipArchiverService), InstanceKind.Transient)]
	public class ZipArchiverService : IZipArchiverService
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ZipArchiverService));

		public ArraySegment<byte> CreateZipFileContainsBinaryFile(string fileName, byte[] data)
		{
			using (var archive = new InMemoryZipArchive())
			{
				archive.AddFile(fileName, data);
				return archive.CloseAndGetBuffer();
			}
		}

		public ArraySegment<byte> CreateZipFileContainsTextFile(string fileName, string text, Encoding encoding)
		{
			using (var archive = new InMemoryZipArchive())
			{
				archive.AddStringData(fileName, text, encoding);
				return archive.CloseAndGetBuffer();
			}
		}

		public byte[] UnzipBytesViaInflater(byte[] zippedBytes)
		{
			using (var textStream = new MemoryStream())
			{
				using (var zippedStream = new MemoryStream(zippedBytes))
				{
					// The two header bytes are read before inflating because DeflateStream expects
					// raw deflate with no zlib header. A wrong header is only logged, and decoding
					// still continues.
					var b1 = zippedStream.ReadByte();
					var b2 = zippedStream.ReadByte();
					if (b1 != 0x78 || !b2.In(0xda, 0x1, 0x9c))
					{
						_logger.DevError($"CTXM-9553 Incorrect ZLIB header. Please check GUI settings archive type");
					}

					// leaveOpen is true, so disposal of zippedStream is left to its own using
					// block.
					using (var archive = new DeflateStream(zippedStream, CompressionMode.Decompress, true))
					{
						archive.CopyTo(textStream);
						textStream.Seek(0, SeekOrigin.Begin);
						return textStream.ToArray();
					}
				}
			}
		}

		public IInMemoryZipArchive CreateInMemoryZipArchive()
		{
			return new InMemoryZipArchive();
		}
	}
}
