/*
 * Repository contract that lists agreement types awaiting confirmation, confirms one
 * asynchronously under a cancellation token, exposes a Confirmed event and reports readiness.
 */
using System;
using Core.Tools.Cancellation;
using System.Threading.Tasks;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.AgreementConfirmation
{
  public interface IAgreementConfirmationRepository : IReadyStatusProvider
  {
    System.Collections.Generic.IEnumerable<AgreementType> GetAgreementsForConfirmation();

    event Action? Confirmed;

    Task ConfirmAgreementAsync(AgreementType agreementType, IPublicCancellationToken cancellationToken);
  }
}
