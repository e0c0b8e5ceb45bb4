/*
 * Loads economic calendar news for a time interval and a set of asset names from the CId service,
 * then converts the news into domain event info. Readiness follows the CId communicator through
 * the ReadyStatusWrapper base, and LoadAsync may only be called while ready. The result is a
 * LoadingEconomicCalendarEventsResult: either a success carrying the translated array or a failure
 * with no events.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.EconomicCalendar.Repositories;
using Mobile.Domain.EconomicCalendar.TimeFilter;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.EconomicCalendar.Loader;

[Export(InstanceKind.Singleton, typeof(IEconomicCalendarEventsLoader))]
public class EconomicCalendarEventsLoader : ReadyStatusWrapper, IEconomicCalendarEventsLoader
{
    private readonly ICIdCommunicator _cIdCommunicator;
    private readonly INewsTranslator _newsTranslator;

    public EconomicCalendarEventsLoader(ICIdCommunicator cIdCommunicator, INewsTranslator newsTranslator) :
        base(cIdCommunicator)
    {
        _cIdCommunicator = cIdCommunicator;
        _newsTranslator = newsTranslator;
    }

    public async Task<LoadingEconomicCalendarEventsResult> LoadAsync(DateTimeInterval interval,
        IEnumerable<string> assetNames, IPublicCancellationToken cancellationToken)
    {
        // Calling this while not ready throws instead of returning a failure. Callers therefore
        // check IsReady first, as the per-asset caching repository does.
        if (!IsReady)
        {
            throw new InvalidOperationException("EconomicCalendarEventsLoader is not Ready");
        }

        // Both interval bounds are sent as milliseconds since the Unix epoch.
        var req = new ProtoCIDGetCalendarReq
        {
            FromTimestamp = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(interval.From),
            ToTimestamp = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(interval.To)
        };

        // Each asset name is added to the request's Currency filter list.
        req.Currency.AddRange(assetNames);

        var result = await _cIdCommunicator.SendRequestAsTask<ProtoCIDGetCalendarRes>(req, cancellationToken);

        if (!result.Succeed)
        {
            return LoadingEconomicCalendarEventsResult.CreateFailure();
        }

        // The news translator converts each news item in response order into a domain event.
        return LoadingEconomicCalendarEventsResult.CreateSuccess(
            result.Response.News.Select(_newsTranslator.ToDomain).ToArray());
    }
}
