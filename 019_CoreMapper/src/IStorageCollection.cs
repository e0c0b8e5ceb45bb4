namespace Core.Mapper;

/// <summary>
/// The stored mementoes by identity, as the migration scripts see them.
/// </summary>
public interface IStorageCollection
{
    Dictionary<string, DynamicVariantType> LoadedStorages { get; }

    DynamicVariantType this[string identity] { get; set; }

    bool Contains(string identity);

    void Remove(string identity);

    void RemoveBinaryIfExists(string identity);

    bool TryGetStorage(string identity, out DynamicVariantType storage);

    bool TryGetRawJson(string identity, out string rawJson);
}
