/*
 * Persisted record of the last available version for which the update dialog was shown; the class
 * map registers a getter and a setter so the mapper can read and write Version.
 */
using Mobile.Domain.Persistence;
using Core.Mapper.Configuration;
using Core.Mapper;

namespace Mobile.Infrastructure.Application.ApplicationVersion
{
  public class LastAvailableApplicationVersionMemento : IRootMemento
  {
    public string Version { get; set; }
  }

  public class LastAvailableApplicationVersionMementoMap : ClassMap<LastAvailableApplicationVersionMemento>
  {
    public LastAvailableApplicationVersionMementoMap()
    {
      Map(
        memento => memento.Version,
        (memento, value) => memento.Version = value);
    }
  }
}
