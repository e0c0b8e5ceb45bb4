/*
 * Memento flag recording whether the trade statistic cache clean-up has run, with a class map that
 * reads and writes it.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Instrumentation;

public class CleanupFileCachesMemento : IRootMemento
{
	public bool WasCleanedUp { get; set; }
}

public class CleanupFileCachesMementoMap : ClassMap<CleanupFileCachesMemento>
{
	public CleanupFileCachesMementoMap()
	{
		Map(t => t.WasCleanedUp, (t, value) => t.WasCleanedUp = value);
	}
}
