/*
 * Supplies the trader account used for switching to live, and exposes a ready status.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;

namespace Mobile.ViewModels.Services.Accounts;

public interface ISwitchToLiveAccountProvider : IReadyStatusProvider
{
    ICIdTraderAccount Get();
}
