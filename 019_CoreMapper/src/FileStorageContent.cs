/*
 * Wraps a loaded dictionary of stored values keyed by top-level name.
 */
namespace Core.Mapper;

public sealed class FileStorageContent
{
    public FileStorageContent(Dictionary<string, DynamicVariantType> storage)
    {
        Storage = storage;
    }

    public Dictionary<string, DynamicVariantType> Storage { get; }
}
