/*
 * Decides for one trader account whether its shared-account notification is shown.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Infrastructure.Account
{
    public interface ISharedAccountNotificationVisibilityCalculator
    {
        bool ShouldShow(ICIdTraderAccount account);
    }
}
