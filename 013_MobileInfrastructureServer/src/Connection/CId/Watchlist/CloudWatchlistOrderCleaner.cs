/*
 * Removes every watchlist order whose key differs from the given valid key, both from the passed
 * list and through the cloud watchlist service.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist;

[Export(typeof(ICloudWatchlistOrderCleaner))]
public class CloudWatchlistOrderCleaner : ReadyStatusWrapper, ICloudWatchlistOrderCleaner
{
    private readonly ICloudWatchlistService _cloudWatchlistService;

    public CloudWatchlistOrderCleaner(ICloudWatchlistService cloudWatchlistService) : base(cloudWatchlistService)
    {
        _cloudWatchlistService = cloudWatchlistService;
    }

    public void Clean(IList<CIdCloudWatchlistOrder> watchlistOrderList, string validOrderKey)
    {
        if (watchlistOrderList.IsNullOrEmpty())
        {
            return;
        }

        // ToArray takes a snapshot of the matches so the list can be changed inside the loop. A
        // null or empty list has already returned early.
        foreach (var order in watchlistOrderList.Where(order => !Equals(order.Key, validOrderKey)).ToArray())
        {
            watchlistOrderList.Remove(order);
            _cloudWatchlistService.RemoveWatchListOrder(order);
        }
    }
}
