/*
 * Adds no members of its own and only reports readiness through its base interface.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.AgreementConfirm;

public interface IEulaConfirmationService : IReadyStatusProviderExtended
{
}
