/*
 * Gives migration code a dictionary-like view of memento storages, keyed by identity, that are
 * loaded lazily from IMementoFileStorage and cached in LoadedStorages. Reads go through
 * LoadStorageOrGetCached, so each identity hits the file storage at most once per instance.
 * Assigning through the indexer changes only the cache. Remove drops the entry from both the cache
 * and the file storage.
 */
using Core.Container;
using Core.Mapper;
using Mobile.Infrastructure.Persistence.PersistenceService;

namespace Mobile.Infrastructure.Persistence.Migration;

[Export(InstanceKind.NewInstance, typeof(IStorageCollection))]
public sealed class MobileStorageCollection : IStorageCollection
{
	private readonly IMementoFileStorage _mementoFileStorage;

	/// <summary>
	/// A null value means the identity was looked up and nothing was loaded, or it was set to null.
	/// Either way it is returned from here without reading the file again.
	/// </summary>
	public Dictionary<string, DynamicVariantType?> LoadedStorages { get; } = new();

	public MobileStorageCollection(IMementoFileStorage mementoFileStorage)
	{
		_mementoFileStorage = mementoFileStorage;
	}

	public bool Contains(string identity)
	{
		return LoadStorageOrGetCached(identity) is not null;
	}

	public DynamicVariantType? this[string identity]
	{
		get => LoadStorageOrGetCached(identity);
		// Only the in-memory cache is updated; nothing is written to the file storage by this
		// setter.
		set => LoadedStorages[identity] = value;
	}

	public void Remove(string identity)
	{
		LoadedStorages.Remove(identity);
		// Removes from the cache as well as the file, so a later read goes back to the file
		// storage and sees the removal.
		_mementoFileStorage.Remove(identity);
	}
	
	public void RemoveBinaryIfExists(string identity)
	{
		_mementoFileStorage.RemoveBinaryIfExists(identity);
	}

	public bool TryGetStorage(
		string identity,
		out DynamicVariantType? storage)
	{
		storage = LoadStorageOrGetCached(identity);

		return storage is not null;
	}

	public bool TryGetRawJson(
		string identity,
		out string? rawJson)
	{
		return _mementoFileStorage.TryLoadRawJson(identity, out rawJson);
	}

	/// <summary>
	/// Example: the first read of "x" calls TryLoad and caches the result, even when that result is
	/// null. A second read returns the cached value and TryLoad is not called again.
	/// </summary>
	private DynamicVariantType? LoadStorageOrGetCached(string identity)
	{
		if (LoadedStorages.TryGetValue(identity, out var storage))
		{
			return storage;
		}

		// do not invoke Contains here to avoid some additional access to storage
		var loaded = _mementoFileStorage.TryLoad(identity);
		LoadedStorages.Add(identity, loaded);

		return loaded;
	}
}
