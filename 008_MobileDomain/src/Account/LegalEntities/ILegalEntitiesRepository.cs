/*
 * Loads a legal entity by id as a promise, with optional cancellation, and reports readiness
 * through IReadyStatusProviderExtended.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Account.LegalEntities;

public interface ILegalEntitiesRepository : IReadyStatusProviderExtended
{
  IPromise<LoadLegalEntityByIdResult> LoadByIdAsync(long legalEntityId, IPublicCancellationToken? publicCancellationToken);
}
