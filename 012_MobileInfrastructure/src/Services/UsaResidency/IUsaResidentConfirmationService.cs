/*
 * Ready-status contract for the USA resident confirmation; adds no members.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Services.UsaResidency
{
    public interface IUsaResidentConfirmationService : IReadyStatusProviderExtended
    {
    }
}
