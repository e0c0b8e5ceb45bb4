/*
 * Legal entity contract: an id-bearing domain object that adds a ReportingName string.
 */
using Mobile.Domain.Instrumentation;

namespace Mobile.Domain.Account.LegalEntities;

public interface ILegalEntity : IDomainObjectWithId
{
  string ReportingName { get; }
}
