/*
 * Stores each memento in its own file, named by its identity, inside the application settings
 * directory. The file content is a dictionary keyed by that same identity, so reading and writing
 * pair up. SaveAsync writes a one-entry map { identity: storage }, and TryLoad reads the file back
 * and picks the value under identity. The remaining methods resolve the same path and hand it to
 * IFileStorage.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Core.Container;
using Core.Mapper;
using Mobile.Domain.Application;

namespace Mobile.Infrastructure.Persistence.PersistenceService
{
    [Export(InstanceKind.SingleInstancePerApp, typeof(IMementoFileStorage))]
    public class MementoFileStorage : IMementoFileStorage
    {
        private readonly IApplicationSettingsFolderPathService _applicationSettingsFolderPathService;
        private readonly IFileStorage _fileStorage;

        public MementoFileStorage(IFileStorage fileStorage, IApplicationSettingsFolderPathService applicationSettingsFolderPathService)
        {
            _applicationSettingsFolderPathService = applicationSettingsFolderPathService;
            _fileStorage = fileStorage;
        }

        /// <summary>
        /// Returns null when the loaded storage has no entry under this identity. It does not check
        /// any other keys the file may contain.
        /// </summary>
        public DynamicVariantType? TryLoad(string identity)
        {
            string path = GetSettingsFilePath(identity);
            // Starts as null so that a failed TryGetValue leaves the result null.
            DynamicVariantType? dynamicVariantType = null;
            _fileStorage.LoadStorageFrom(path)
                        .Storage.TryGetValue(identity, out dynamicVariantType);

            return dynamicVariantType;
        }

        public bool TryLoadRawJson(string identity, out string? rawJson)
        {
            var path = GetSettingsFilePath(identity);
            // Reads the same file as TryLoad, but returns its text unparsed through rawJson. The
            // result is the boolean IFileStorage reports.
            return _fileStorage.TryLoadStorageAsRawJson(path, out rawJson);
        }

        public Task SaveAsync(string identity, DynamicVariantType storage)
        {
            string path = GetSettingsFilePath(identity);

            // The saved map holds only this identity, which is why TryLoad looks up the same key
            // after loading.
            var dictionary = new Dictionary<string, DynamicVariantType> { { identity, storage } };
            return _fileStorage.SaveStorageToFile(path, dictionary);
        }

        public void Remove(string identity)
        {
            string path = GetSettingsFilePath(identity);
            _fileStorage.Remove(path);
        }

        public void RemoveBinaryIfExists(string identity)
        {
            string path = GetSettingsFilePath(identity);
            _fileStorage.RemoveBinaryIfExists(path);
        }

        /// <summary>
        /// The identity becomes the file name directly. Two mementoes therefore share a file only
        /// if their identities are equal.
        /// </summary>
        private string GetSettingsFilePath(string identity)
        {
            return Path.Combine(_applicationSettingsFolderPathService.GetSettingsDirectory(), identity);
        }
    }
}
