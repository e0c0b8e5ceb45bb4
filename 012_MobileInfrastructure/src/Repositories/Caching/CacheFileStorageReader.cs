/*
 * Loads a cached item array back from disk. It checks that the file exists, reads its bytes,
 * gunzips them and hands them to the proto storage for deserialization, all inside one timed
 * measurement. The protection string stored in the file must equal the path being read, or the
 * items are dropped. The result carries a state, so callers can tell a missing file from a
 * mismatch. Any exception while reading is logged with the path and rethrown.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Compression;
using Core.Tools.FileManagement;
using Mobile.Infrastructure.Server.Repositories.Caching;
using System;

namespace Mobile.Infrastructure.Repositories.Caching
{
    [Export(typeof(ICacheFileStorageReader<>))]
    public class CacheFileStorageReader<TProtoObject> : ICacheFileStorageReader<TProtoObject>
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CacheFileStorageReader<TProtoObject>));
        
        /// <summary>
        /// One shared empty array is returned for both non-success states, so callers get an empty
        /// array rather than null.
        /// </summary>
        private readonly TProtoObject[] _emptyItems = Array.Empty<TProtoObject>();
        private readonly IFileService _fileService;
        private readonly IGZipCompressionService _gZipCompressionService;
        private readonly IProtoFileStorage<TProtoObject> _protoFileStorage;
        private readonly IStopwatchMeasurementsService _stopwatchMeasurementsService;
        
        public CacheFileStorageReader(
            IStopwatchMeasurementsService stopwatchMeasurementsService,
            IProtoFileStorage<TProtoObject> protoFileStorage,
            IGZipCompressionService gZipCompressionService,
            IFileService fileService)
        {
            _stopwatchMeasurementsService = stopwatchMeasurementsService;
            _protoFileStorage = protoFileStorage;
            _gZipCompressionService = gZipCompressionService;
            _fileService = fileService;
        }

        public CacheFileReadResult<TProtoObject> Read(string filePath)
        {
            // A missing file is reported as a state, not an exception, and no timing is taken for
            // it.
            if (_fileService.FileExists(filePath) is false)
            {
                return new CacheFileReadResult<TProtoObject>(CacheReadResultState.FileNotFound, _emptyItems);
            }

            try
            {
                using (_stopwatchMeasurementsService.Measure(_logger, $"Read cache for {typeof(TProtoObject)}"))
                {
                    var gZipBytes = _fileService.ReadAllBytes(filePath);
                    var protoBytes = _gZipCompressionService.Decompress(gZipBytes);
                    var cacheReadResult = _protoFileStorage.Read(protoBytes);

                    // CacheFileStorageWriter stores its target file name as protection data. The
                    // check is a plain string comparison, so "cache.bin" written and "./cache.bin"
                    // read count as a mismatch even when they name the same file.
                    return cacheReadResult.ProtectionData == filePath
                               ? new CacheFileReadResult<TProtoObject>(
                                   CacheReadResultState.Success,
                                   cacheReadResult.Items)
                               : new CacheFileReadResult<TProtoObject>(
                                   CacheReadResultState.ProtectionDataIsMissed,
                                   _emptyItems);
                }
            }
            catch (Exception)
            {
                _logger.Info($"Cannot read cache from file: {filePath}");
                // The bare throw keeps the original exception and stack, and the log line adds
                // only the path.
                throw;
            }
        }
    }
}
