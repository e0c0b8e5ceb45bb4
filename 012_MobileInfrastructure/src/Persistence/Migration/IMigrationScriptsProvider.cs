/*
 * Declares a source of migration scripts keyed by version, each acting on a storage collection.
 */
using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration;

public interface IMigrationScriptsProvider
{
	Dictionary<ScriptVersion, Action<IStorageCollection>> GetScripts();
}
