/*
 * Introduced-trader range repository that adds an item request and a rebate update, which returns
 * a server-result promise.
 */
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Partner
{
    public interface IIntroducedTradersRepository : ICustomRangeRepository<IntroducedTrader>
    {
        void RequestItems();

        IPromise<ServerResult> UpdateRebate(IntroducedTrader trader, int newRebate);
    }
}
