namespace Core.Mapper;

/// <summary>
/// Files that hold stored objects by identity.
/// </summary>
public interface IFileStorage
{
    /// <summary>
    /// The file's content; a missing or unreadable file gives an empty one.
    /// </summary>
    FileStorageContent LoadStorageFrom(string path);

    bool TryLoadStorageAsRawJson(string path, out string rawJson);

    Task SaveStorageToFile(string path, Dictionary<string, DynamicVariantType> storage);

    void Remove(string path);

    /// <summary>
    /// Removes the older binary file kept next to the path (path + ".bin"), if there is one.
    /// </summary>
    void RemoveBinaryIfExists(string path);
}
