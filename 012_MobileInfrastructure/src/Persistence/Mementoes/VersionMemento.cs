using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Persistence.Mementoes;

/// <summary>
/// The storage version the saved mementoes were last migrated to ("5.2.1"); the migrator runs only
/// the scripts of later versions.
/// </summary>
public class VersionMemento : IRootMemento
{
	public string Version { get; set; }
}

public class VersionMementoMap : ClassMap<VersionMemento>
{
	public VersionMementoMap()
	{
		Map(nameof(VersionMemento.Version), memento => memento.Version, (memento, value) => memento.Version = value);
	}
}
