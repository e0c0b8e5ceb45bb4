using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.FileManagement;

namespace Mobile.Infrastructure.Server.Repositories.Caching
{
    /// <summary>
    /// A cache of proto objects kept in one file of the given folder, named after the object type: loading gives what
    /// the file holds (nothing while it is missing or unreadable), saving writes the list over it, clearing deletes it.
    /// </summary>
    [Export(InstanceKind.PerDependency, typeof(IFileCacheService<>))]
    public sealed class FileCacheService<TProtoObject> : IFileCacheService<TProtoObject>
    {
        private readonly string _cacheDirectory;
        private readonly string _filePath;
        private readonly ICacheFileStorageReader<TProtoObject> _reader;
        private readonly ICacheFileStorageWriter<TProtoObject> _writer;
        private readonly IFileService _fileService;

        public FileCacheService(string cacheDirectory, ICacheFileStorageReader<TProtoObject> reader, ICacheFileStorageWriter<TProtoObject> writer,
            IFileService fileService)
        {
            _cacheDirectory = cacheDirectory;
            _filePath = Path.Combine(cacheDirectory, typeof(TProtoObject).Name + ".cache");
            _reader = reader;
            _writer = writer;
            _fileService = fileService;
        }

        public async Task<TProtoObject[]> LoadAsync(CancellationToken cancellationToken = default)
        {
            var result = await Task.Run(() => _reader.Read(_filePath), cancellationToken);
            return result.Items.ToArray();
        }

        public Task SaveAsync(TProtoObject[] items, CancellationToken cancellationToken)
        {
            _fileService.CreateDirectoryIfNeeded(_cacheDirectory);
            return _writer.WriteAsync(_filePath, items, cancellationToken);
        }

        public void Clear()
        {
            _fileService.TryDeleteFile(_filePath);
        }
    }
}
