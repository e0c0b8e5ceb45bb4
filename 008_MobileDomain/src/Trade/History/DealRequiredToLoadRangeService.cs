/*
 * Gathers the inputs the deal range calculator needs and asks it for the UTC span to load for all
 * given history filters. Now comes from the user time service. The far end is the server clock
 * plus seven days. The start of all history is the trading account's registration date, passed as
 * UTC. The same three sources are also handed to the ReadyStatusWrapper base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Time;

namespace Mobile.Domain.Trade.History;

[Export(InstanceKind.SingleInstance, typeof(IDealRequiredToLoadRangeService))]
public sealed class DealRequiredToLoadRangeService : ReadyStatusWrapper, IDealRequiredToLoadRangeService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger();

    private readonly IClosingLightDealRangeCalculator _closingLightDealRangeCalculator;
    private readonly IServerDateTimeRepository _serverDateTimeRepository;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    private readonly IUserTimeService _userTimeService;

    public DealRequiredToLoadRangeService(IClosingLightDealRangeCalculator closingLightDealRangeCalculator, ITradingAccountInfoRepository tradingAccountInfoRepository, IServerDateTimeRepository serverDateTimeRepository, IUserTimeService userTimeService)
        : base(tradingAccountInfoRepository, serverDateTimeRepository, userTimeService)
    {
        _closingLightDealRangeCalculator = closingLightDealRangeCalculator;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _serverDateTimeRepository = serverDateTimeRepository;
        _userTimeService = userTimeService;
    }

    public (DateTime fromInUtc, DateTime toInUtc) CalculateRangeForRequestIncludingCache(IEnumerable<IHistoryFilterSymbolSettings> settings)
    {
        // Materialized once because the sequence is enumerated twice: once for the log line and
        // once for the calculation.
        var settingsArray = settings.ToArray();
        // Both clocks must hold a value here; a missing value throws instead of producing a range.
        var nowInUserTime = _userTimeService.UserNow!.Value;
        // This puts the open end of every non-custom range a week beyond the current server time.
        var futureUtc = _serverDateTimeRepository.Now!.Value.AddDays(7);
        var accountRegistrationDateTime = _tradingAccountInfoRepository.TradingAccountInfo.RegistrationDate;

        _logger.Info("Will calculate required start and end date times for history loading.");
        _logger.Info($"Now: `{nowInUserTime}`, account registration date: `{accountRegistrationDateTime}`, " +
                     $"all filter settings:`{settingsArray.Select(r => r.FormatForLog()).JoinToString(" ")}`");

        return _closingLightDealRangeCalculator.CalculateRangeForRequestIncludingCache(
            nowInUserTime,
            futureUtc,
            accountRegistrationDateTime,
            settingsArray
        );
    }
}
