/*
 * Fetches a position's details by position id asynchronously, wrapped in a Result and cancellable
 * through a public token.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Mobile.Domain.Trading.Orders;

namespace Mobile.Domain.Deals
{
    public interface IPositionDetailsService
    {
        Task<Result<IPositionDetails>> GetPositionDetailsAsync(long positionId, IPublicCancellationToken publicCancellationToken);
    }
}
