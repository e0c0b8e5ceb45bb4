/*
 * Converts a strategy-provider-stopped notice for a follower from the protobuf blotter feed into a
 * CopyFollowingStrategyProviderStoppedBlotterItem. TranslateAsync awaits the trader account for
 * the payload's TraderLogin, then converts the all-time rate and awaits IBlotterRoiListTranslator
 * with it and the payload's Roi data. The envelope gives id, timestamp and type name, and the
 * payload's strategy, currency, investment and follower fields fill a CopyInvestmentEventInfo.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.Common.Extensions;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Translators.Copy;

public class BlotterCopyFollowingStrategyProviderStoppedEventTranslator
    : BlotterPayloadTranslatorBase<ProtoFollowingStrategyProviderStoppedItem>
{
    private readonly IBlotterRoiListTranslator _blotterRoiListTranslator;
    private readonly IGetTraderAccountService _getTraderAccountService;

    public BlotterCopyFollowingStrategyProviderStoppedEventTranslator(
        IGetTraderAccountService getTraderAccountService,
        IBlotterRoiListTranslator blotterRoiListTranslator)
    {
        _getTraderAccountService = getTraderAccountService;
        _blotterRoiListTranslator = blotterRoiListTranslator;
    }

    public override ProtoBlotterItemType ProtoItemType => ProtoBlotterItemType.FollowingStrategyProviderStoppedItem;

    /// <summary>
    /// Built once per instance by the initializer and shared by every caller that reads it.
    /// </summary>
    public override BlotterItemType[] DomainItemTypes { get; } =
        [BlotterItemType.CopyFollowingStrategyProviderStopped];

    protected override async Task<IBlotterItem> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoFollowingStrategyProviderStoppedItem protoPayload,
        IPublicCancellationToken cancellationToken)
    {
        // If no account is found and null comes back, translation still proceeds with null digits
        // and a null subTraderAccount.
        var traderAccount = await _getTraderAccountService.GetAsync(protoPayload.TraderLogin, cancellationToken);
        // This must precede the ROI call, which takes the rate as an argument. Storing the same
        // value on the event keeps the two in step.
        var allTimeTwroiRate = protoPayload.AllTimeTWRoi.ToPercentFromServerPercent();
        var roi = await _blotterRoiListTranslator.Translate(
            protoPayload.Roi,
            allTimeTwroiRate,
            cancellationToken);

        // Same shape as the resumed and removed translators: eventInfo carries the investment
        // details, and the timestamp comes from the envelope's milliseconds through
        // UnixTimeFormatHelper.
        return new CopyFollowingStrategyProviderStoppedBlotterItem(
            dynamicAndNotUniqueId: protoBlotterItem.ItemId,
            utcItemTime: UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
            analyticItemType: protoBlotterItem.ItemType.ToString(),

            eventInfo: new CopyInvestmentEventInfo(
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
