/*
 * Writes an item array to a cache file in the format CacheFileStorageReader expects. The items are
 * proto-serialized with the file name embedded as protection data, then gzipped, then written
 * through the file service. All three steps are timed as one measurement.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Compression;
using Core.Tools.FileManagement;
using Mobile.Infrastructure.Server.Repositories.Caching;
using System.Threading;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Repositories.Caching
{
    [Export(typeof(ICacheFileStorageWriter<>))]
    public class CacheFileStorageWriter<TProtoObject> : ICacheFileStorageWriter<TProtoObject>
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CacheFileStorageWriter<TProtoObject>));
        
        private readonly IFileService _fileService;
        private readonly IGZipCompressionService _gZipCompressionService;
        private readonly IProtoFileStorage<TProtoObject> _protoFileStorage;
        private readonly IStopwatchMeasurementsService _stopwatchMeasurementsService;
        
        public CacheFileStorageWriter(
            IFileService fileService,
            IGZipCompressionService gZipCompressionService,
            IProtoFileStorage<TProtoObject> protoFileStorage,
            IStopwatchMeasurementsService stopwatchMeasurementsService)
        {
            _fileService = fileService;
            _gZipCompressionService = gZipCompressionService;
            _protoFileStorage = protoFileStorage;
            _stopwatchMeasurementsService = stopwatchMeasurementsService;
        }

        public async Task WriteAsync(string fileName, TProtoObject[] protoObject, CancellationToken cancellationToken)
        {
            using (_stopwatchMeasurementsService.Measure(_logger, $"Writing to file {fileName}"))
            {
                // The file name doubles as protection data, which the reader compares with the
                // path it reads from. The same path string must therefore be used to write and to
                // read, or the read yields ProtectionDataIsMissed.
                var protoBytes = _protoFileStorage.Write(protoObject, fileName);
                var gZipBytes = _gZipCompressionService.Compress(protoBytes);
                // Only this step receives the cancellation token; serialization and compression
                // above run synchronously and cannot be cancelled.
                await _fileService.WriteAllBytesSafeAsync(fileName, gZipBytes, cancellationToken);
            }
        }
    }
}
