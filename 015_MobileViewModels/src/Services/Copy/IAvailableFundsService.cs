/*
 * Fetches available funds for a trader login on a plant, asynchronously and cancellably; a flag
 * chooses whether unrealized sub-account fees are returned.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Copy.Followers;

namespace Mobile.ViewModels.Services.Copy;

public interface IAvailableFundsService
{
    Task<AvailableFundsInfo> GetAvailableFundsAsync(long traderLogin, string plantId, bool returnUnrealizedFeesForSubAccount, IPublicCancellationToken cancellationToken);
}
