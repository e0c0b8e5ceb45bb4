/*
 * Converts a strategy-provider-resumed notice for a follower from the protobuf blotter feed into a
 * CopyFollowingStrategyProviderResumedBlotterItem. TranslateAsync awaits the trader account for
 * the payload's TraderLogin, then converts the all-time rate and awaits IBlotterRoiListTranslator
 * for the ROI list. Envelope id, timestamp and type name come from ProtoBlotterItem, and the
 * investment details are wrapped in a CopyInvestmentEventInfo passed as eventInfo.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.Common.Extensions;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Translators.Copy;

public class BlotterCopyFollowingStrategyProviderResumedEventTranslator
    : BlotterPayloadTranslatorBase<ProtoFollowingStrategyProviderResumedItem>
{
    private readonly IBlotterRoiListTranslator _blotterRoiListTranslator;
    private readonly IGetTraderAccountService _getTraderAccountService;

    public BlotterCopyFollowingStrategyProviderResumedEventTranslator(
        IGetTraderAccountService getTraderAccountService,
        IBlotterRoiListTranslator blotterRoiListTranslator)
    {
        _getTraderAccountService = getTraderAccountService;
        _blotterRoiListTranslator = blotterRoiListTranslator;
    }

    public override ProtoBlotterItemType ProtoItemType => ProtoBlotterItemType.FollowingStrategyProviderResumedItem;

    /// <summary>
    /// The initializer builds the array once per translator instance, and every read returns it.
    /// </summary>
    public override BlotterItemType[] DomainItemTypes { get; } =
        [BlotterItemType.CopyFollowingStrategyProviderResumed];

    protected override async Task<IBlotterItem> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoFollowingStrategyProviderResumedItem protoPayload,
        IPublicCancellationToken cancellationToken)
    {
        // The result may be null; the null-conditional on DepositCurrencyDigits below keeps that
        // from throwing.
        var traderAccount = await _getTraderAccountService.GetAsync(protoPayload.TraderLogin, cancellationToken);
        // Converted once and used twice: as input to the ROI translator and as the stored
        // allTimeTwroiRate.
        var allTimeTwroiRate = protoPayload.AllTimeTWRoi.ToPercentFromServerPercent();
        var roi = await _blotterRoiListTranslator.Translate(
            protoPayload.Roi,
            allTimeTwroiRate,
            cancellationToken);

        // analyticItemType is the proto enum member name from ToString. The amount goes through
        // the payload's ToMoneyWithPrecision extension.
        return new CopyFollowingStrategyProviderResumedBlotterItem(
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
