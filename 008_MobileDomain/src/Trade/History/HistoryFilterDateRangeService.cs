/*
 * Answers, for one history filter, which user-time range it covers and whether a UTC instant falls
 * inside that range. The stored filter dates and the registration date are UTC, so they are
 * converted to user time and passed to the range calculator. For IsWithinRange the result is
 * converted back to UTC for the comparison. A change of the user's time offset raises
 * RecalculationRequired, because every range depends on that offset. The subscription made in the
 * constructor is removed in Dispose.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Time;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Time;

namespace Mobile.Domain.Trade.History;

[Export(InstanceKind.SingleInstance, typeof(IHistoryFilterDateRangeService))]
public sealed class HistoryFilterDateRangeService : ReadyStatusWrapper, IHistoryFilterDateRangeService
{
    private readonly IClosingLightDealRangeCalculator _closingLightDealRangeCalculator;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    private readonly IUserTimeService _userTimeService;

    public HistoryFilterDateRangeService(IUserTimeService userTimeService, ITradingAccountInfoRepository tradingAccountInfoRepository, IClosingLightDealRangeCalculator closingLightDealRangeCalculator)
        : base(userTimeService, tradingAccountInfoRepository)
    {
        _userTimeService = userTimeService;
        _userTimeService.TimeOffsetChanged += OnUserTimeOffsetChanged;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _closingLightDealRangeCalculator = closingLightDealRangeCalculator;
    }

    public (DateTime, DateTime) CalculateRangeInUserTime(IHistoryFilterSymbolSettings settings)
    {
        // NotNull requires the user's current time to be known before any range is computed.
        var nowInUserTime = _userTimeService.UserNow.NotNull();
        var accountRegistrationDateTimeUtc = _tradingAccountInfoRepository.TradingAccountInfo.RegistrationDate;
        var accountRegistrationDateTimeInUserTime = _userTimeService.UtcToUserTime(accountRegistrationDateTimeUtc);
        // Both custom dates are converted even when the chosen period ignores them.
        var fromDateSettingsInUserTime = _userTimeService.UtcToUserTime(settings.FromDateUtc);
        var toDateSettingsInUserTime = _userTimeService.UtcToUserTime(settings.ToDateUtc);

        return _closingLightDealRangeCalculator.CalculateRangeInUserTime(fromDateSettingsInUserTime,
            toDateSettingsInUserTime,
            settings.Period,
            nowInUserTime,
            accountRegistrationDateTimeInUserTime);
    }

    public bool IsWithinRange(IHistoryFilterSymbolSettings settings, DateTime dateTimeInUtc)
    {
        DateTimeAssert.AssertUtc(ref dateTimeInUtc, nameof(IsWithinRange));

        var (fromDateUserTime, toDateUserTime) = CalculateRangeInUserTime(settings);
        var (fromDateUtc, toDateUtc) = _userTimeService.UserTimeToUtc(fromDateUserTime, toDateUserTime);

        DateTimeAssert.AssertLocal(ref fromDateUserTime, nameof(IsWithinRange));
        DateTimeAssert.AssertLocal(ref toDateUserTime, nameof(IsWithinRange));
        DateTimeAssert.AssertUtc(ref fromDateUtc, nameof(IsWithinRange));
        DateTimeAssert.AssertUtc(ref toDateUtc, nameof(IsWithinRange));

        // Both ends are inclusive, so an instant exactly at the range end, such as yesterday's
        // closing midnight, counts as inside.
        return fromDateUtc <= dateTimeInUtc
               && dateTimeInUtc <= toDateUtc;
    }

    public event Action? RecalculationRequired;

    private void OnUserTimeOffsetChanged()
    {
        RecalculationRequired?.Raise();
    }

    public override void Dispose()
    {
        // Unsubscribing before the base disposal stops the singleton time service from calling
        // back into a disposed instance.
        _userTimeService.TimeOffsetChanged -= OnUserTimeOffsetChanged;
        base.Dispose();
    }
}
