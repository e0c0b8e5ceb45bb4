/*
 * Exposes trader access rights for a live account, with extended ready status reporting.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Traders;

namespace Mobile.Infrastructure.Server.CreateAccount;

public interface ILiveAccountTraderAccessRightsProvider : IReadyStatusProviderExtended
{
    TraderAccessRights TraderAccessRights { get; }
}
