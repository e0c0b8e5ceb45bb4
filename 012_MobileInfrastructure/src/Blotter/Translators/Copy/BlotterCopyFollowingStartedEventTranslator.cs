/*
 * Converts a following-started entry from the protobuf blotter feed into a
 * CopyFollowingStartedBlotterItem. TranslateAsync awaits two lookups in order: the trader account
 * for the payload's TraderLogin, then a ROI list from IBlotterRoiListTranslator built from the
 * payload's Roi data and its converted all-time rate. Envelope fields come from ProtoBlotterItem
 * and investment fields from the payload, all combined into one CopyInvestmentEventInfo.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.Common.Extensions;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Translators.Copy;

public class BlotterCopyFollowingStartedEventTranslator : BlotterPayloadTranslatorBase<ProtoFollowingStartedItem>
{
    private readonly IBlotterRoiListTranslator _blotterRoiListTranslator;
    private readonly IGetTraderAccountService _getTraderAccountService;

    public BlotterCopyFollowingStartedEventTranslator(
        IGetTraderAccountService getTraderAccountService,
        IBlotterRoiListTranslator blotterRoiListTranslator)
    {
        _getTraderAccountService = getTraderAccountService;
        _blotterRoiListTranslator = blotterRoiListTranslator;
    }

    public override ProtoBlotterItemType ProtoItemType => ProtoBlotterItemType.FollowingStartedItem;

    /// <summary>
    /// Initialized once per instance, so callers share the same array.
    /// </summary>
    public override BlotterItemType[] DomainItemTypes { get; } =
        [BlotterItemType.CopyFollowingStarted];

    protected override async Task<IBlotterItem> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoFollowingStartedItem protoPayload,
        IPublicCancellationToken cancellationToken)
    {
        // A null account is tolerated: the null-conditional further down makes
        // depositCurrencyDigits null instead of throwing.
        var traderAccount = await _getTraderAccountService.GetAsync(protoPayload.TraderLogin, cancellationToken);
        // Computed before the ROI call because it is an input to it. The same value is also stored
        // as allTimeTwroiRate, so the list and the stored rate come from one conversion.
        var allTimeTwroiRate = protoPayload.AllTimeTWRoi.ToPercentFromServerPercent();
        var roi = await _blotterRoiListTranslator.Translate(
            protoPayload.Roi,
            allTimeTwroiRate,
            cancellationToken);

        // The timestamp is converted through UnixTimeFormatHelper from the envelope's millisecond
        // value, and the amount through the payload's ToMoneyWithPrecision extension.
        return new CopyFollowingStartedBlotterItem(
            dynamicAndNotUniqueId: protoBlotterItem.ItemId,
            utcItemTime: UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
            analyticItemType: protoBlotterItem.ItemType.ToString(),

            copyInvestmentEventInfo: new CopyInvestmentEventInfo(
                strategyProviderName: protoPayload.StrategyProviderName,
                rois: roi,
                allTimeTwroiRate: allTimeTwroiRate,
                depositCurrency: protoPayload.DepositCurrency,
                depositCurrencyDigits: traderAccount?.DepositCurrencyDigits,
                amount: protoPayload.ToMoneyWithPrecision(protoPayload.Investment),
                followerId: protoPayload.StrategyFollowerId,
                subTraderAccount: traderAccount
                ));
    }
}
