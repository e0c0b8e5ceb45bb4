using Core.Container;
using Core.Mapper;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Infrastructure.Persistence.Mementoes;

namespace Mobile.Infrastructure.Persistence.Migration;

/// <summary>
/// Brings the saved mementoes up to the current storage version: reads the version saved in
/// VersionMemento (none means version 0.0.0), runs every later script in ascending version order on
/// one storage collection, and records the last version. The storages the scripts loaded or changed
/// are returned, so they are read instead of the files.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IMobileStorageMigrator))]
public class MobileStorageMigrator : IMobileStorageMigrator
{
	internal const string VersionMementoIdentity = "Version";

	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MobileStorageMigrator));

	private readonly IMigrationScriptsProvider _migrationScriptsProvider;
	private readonly Func<IStorageCollection> _storageCollectionFactory;

	public MobileStorageMigrator(IMigrationScriptsProvider migrationScriptsProvider, Func<IStorageCollection> storageCollectionFactory)
	{
		_migrationScriptsProvider = migrationScriptsProvider;
		_storageCollectionFactory = storageCollectionFactory;
	}

	public Dictionary<string, DynamicVariantType> Migrate()
	{
		var storageCollection = _storageCollectionFactory();
		var storedVersion = ReadStoredVersion(storageCollection);

		var pendingScripts = _migrationScriptsProvider.GetScripts()
			.Where(pair => pair.Key > storedVersion)
			.OrderBy(pair => pair.Key)
			.ToList();

		if (pendingScripts.Count == 0)
		{
			_logger.Info($"Storage is at version {storedVersion}, nothing to migrate");
			return new Dictionary<string, DynamicVariantType>();
		}

		var version = storedVersion;
		foreach (var (scriptVersion, script) in pendingScripts)
		{
			_logger.Info($"Running migration script {scriptVersion}");
			try
			{
				script(storageCollection);
			}
			catch (Exception exception)
			{
				// A failed script leaves its storages as far as it got; the later scripts still run,
				// so one broken memento does not keep the others on an old format.
				_logger.Error(exception, "Migration script failed");
			}

			version = scriptVersion;
		}

		storageCollection[VersionMementoIdentity] = new DynamicVariantType { [nameof(VersionMemento.Version)] = version.ToString() };
		_logger.Info($"Storage migrated from version {storedVersion} to {version}");

		return storageCollection.LoadedStorages
			.Where(pair => pair.Value is not null)
			.ToDictionary(pair => pair.Key, pair => pair.Value);
	}

	private static ScriptVersion ReadStoredVersion(IStorageCollection storageCollection)
	{
		if (storageCollection.TryGetStorage(VersionMementoIdentity, out var versionStorage)
		    && versionStorage?[nameof(VersionMemento.Version)] is string text
		    && ScriptVersion.TryParse(text, out var version))
		{
			return version;
		}

		return ScriptVersion.Zero;
	}
}
