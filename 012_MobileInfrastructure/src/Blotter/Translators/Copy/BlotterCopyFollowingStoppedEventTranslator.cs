/*
 * Converts a following-stopped entry from the protobuf blotter feed into a
 * CopyFollowingStoppedBlotterItem. TranslateAsync first awaits the trader account for the
 * payload's TraderLogin. It then converts the all-time rate and awaits IBlotterRoiListTranslator
 * for the ROI list. Envelope id, timestamp and type name come from ProtoBlotterItem, and the
 * strategy, currency, investment and follower fields go into a CopyInvestmentEventInfo.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.Common.Extensions;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Translators.Copy;

public class BlotterCopyFollowingStoppedEventTranslator : BlotterPayloadTranslatorBase<ProtoFollowingStoppedItem>
{
    private readonly IBlotterRoiListTranslator _blotterRoiListTranslator;
    private readonly IGetTraderAccountService _getTraderAccountService;

    public BlotterCopyFollowingStoppedEventTranslator(
        IGetTraderAccountService getTraderAccountService,
        IBlotterRoiListTranslator blotterRoiListTranslator)
    {
        _getTraderAccountService = getTraderAccountService;
        _blotterRoiListTranslator = blotterRoiListTranslator;
    }

    public override ProtoBlotterItemType ProtoItemType => ProtoBlotterItemType.FollowingStoppedItem;

    /// <summary>
    /// A single-element array, created once per instance by the initializer and returned on every
    /// read.
    /// </summary>
    public override BlotterItemType[] DomainItemTypes { get; } =
        [BlotterItemType.CopyFollowingStopped];

    protected override async Task<IBlotterItem> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoFollowingStoppedItem protoPayload,
        IPublicCancellationToken cancellationToken)
    {
        // The account is optional downstream. If it is null, depositCurrencyDigits becomes null
        // through the null-conditional and subTraderAccount receives null.
        var traderAccount = await _getTraderAccountService.GetAsync(protoPayload.TraderLogin, cancellationToken);
        // This must be computed before the ROI translation, which takes it as an argument. The
        // same value is then stored on the event, so both agree.
        var allTimeTwroiRate = protoPayload.AllTimeTWRoi.ToPercentFromServerPercent();
        var roi = await _blotterRoiListTranslator.Translate(
            protoPayload.Roi,
            allTimeTwroiRate,
            cancellationToken);

        // Apart from the payload and result types, the body matches the following-started
        // translator field for field.
        return new CopyFollowingStoppedBlotterItem(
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
