using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.EconomicCalendar.TimeFilter;

namespace Mobile.Domain.EconomicCalendar.Repositories;
            
/// <summary>
/// Economic calendar repository
/// </summary>
public interface IEconomicCalendarRepository : IReadyStatusProviderExtended
{
    /// <summary>
    /// get economic calendar by interval
    /// </summary>
    /// <param name="baseAssetName"></param>
    /// <param name="quoteAssetName"></param>
    /// <param name="interval"></param>
    /// <param name="useCache"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>list of IEconomicEventInfo</returns>
    Task<LoadingEconomicCalendarResult> GetAsync(string baseAssetName, string quoteAssetName,
        DateTimeInterval interval, bool useCache, IPublicCancellationToken cancellationToken);
    
    /// <summary>
    /// get economic calendar by filter
    /// </summary>
    /// <param name="baseAssetName"></param>
    /// <param name="quoteAssetName"></param>
    /// <param name="filter"></param>
    /// <param name="useCache"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>list of IEconomicEventInfo</returns>
    Task<LoadingEconomicCalendarResult> GetAsync(string baseAssetName, string quoteAssetName, 
        DateTimeFilter filter, bool useCache, IPublicCancellationToken cancellationToken);

    /// <summary>
    /// get economic event by Id
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="newsInfoId"></param>
    /// <param name="date"></param>
    /// <param name="useCache"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>economic event</returns>
    Task<GetEconomicEventByIdPromiseResult> GetByIdAsync(string asset, string newsInfoId, 
        System.DateTime date, bool useCache, IPublicCancellationToken cancellationToken);
}
