/*
 * Converts a strategy-provider-removed notice for a follower from the protobuf blotter feed into a
 * CopyFollowingStrategyProviderRemovedBlotterItem. TranslateAsync awaits the trader account for
 * the payload's TraderLogin. It then converts the all-time rate and passes it, with the payload's
 * Roi data, to IBlotterRoiListTranslator. The envelope supplies id, timestamp and type name, and
 * the payload's investment fields fill a CopyInvestmentEventInfo handed over as eventInfo.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.Common.Extensions;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Translators.Copy;

public class BlotterCopyFollowingStrategyProviderRemovedEventTranslator
    : BlotterPayloadTranslatorBase<ProtoFollowingStrategyProviderRemovedItem>
{
    private readonly IBlotterRoiListTranslator _blotterRoiListTranslator;
    private readonly IGetTraderAccountService _getTraderAccountService;

    public BlotterCopyFollowingStrategyProviderRemovedEventTranslator(
        IGetTraderAccountService getTraderAccountService,
        IBlotterRoiListTranslator blotterRoiListTranslator)
    {
        _getTraderAccountService = getTraderAccountService;
        _blotterRoiListTranslator = blotterRoiListTranslator;
    }

    public override ProtoBlotterItemType ProtoItemType => ProtoBlotterItemType.FollowingStrategyProviderRemovedItem;

    /// <summary>
    /// Created once per instance, so every read returns the same array.
    /// </summary>
    public override BlotterItemType[] DomainItemTypes { get; } =
        [BlotterItemType.CopyFollowingStrategyProviderRemoved];

    protected override async Task<IBlotterItem> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoFollowingStrategyProviderRemovedItem protoPayload,
        IPublicCancellationToken cancellationToken)
    {
        // A null account does not stop translation: depositCurrencyDigits becomes null and the
        // null account is stored as subTraderAccount.
        var traderAccount = await _getTraderAccountService.GetAsync(protoPayload.TraderLogin, cancellationToken);
        // This comes before the ROI call because that call needs it. Reusing the same value for
        // allTimeTwroiRate keeps the list and the stored rate consistent.
        var allTimeTwroiRate = protoPayload.AllTimeTWRoi.ToPercentFromServerPercent();
        var roi = await _blotterRoiListTranslator.Translate(
            protoPayload.Roi,
            allTimeTwroiRate,
            cancellationToken);

        // The info object is passed as eventInfo here, not copyInvestmentEventInfo. Its contents
        // are built exactly as in the following-started and following-stopped translators.
        return new CopyFollowingStrategyProviderRemovedBlotterItem(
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
