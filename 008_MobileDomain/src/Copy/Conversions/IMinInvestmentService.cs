/*
 * Calculates a nullable minimum investment asynchronously and cancellably. It works either for an
 * existing follower or for copying a strategy provider from a given trader account.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Domain.Copy.Conversions
{
    public interface IMinInvestmentService
    {
        Task<decimal?> CalculateMinInvestment(IFollower follower, IPublicCancellationToken cancellationToken);
        Task<decimal?> CalculateMinInvestment(ICIdTraderAccount traderAccount, IStrategyProvider provider, IPublicCancellationToken cancellationToken);
    }
}
