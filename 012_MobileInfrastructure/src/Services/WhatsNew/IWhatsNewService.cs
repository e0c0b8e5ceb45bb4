/*
 * Ready-status contract for the what's-new service; adds no members.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Services.WhatsNew
{
    public interface IWhatsNewService : IReadyStatusProviderExtended
    {
    }
}
