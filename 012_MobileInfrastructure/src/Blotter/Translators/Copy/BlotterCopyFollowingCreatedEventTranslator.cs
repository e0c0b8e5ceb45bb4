/*
 * Turns a following-created entry from the protobuf blotter feed into a
 * CopyFollowingCreatedBlotterItem. TranslateAsync first awaits a trader-account lookup by the
 * payload's TraderLogin. It then copies the envelope's id, timestamp and type name from
 * ProtoBlotterItem, and wraps the payload's strategy, currency, investment and follower fields
 * into a CopyInvestmentEventInfo.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.Common.Extensions;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Translators.Copy;

public class BlotterCopyFollowingCreatedEventTranslator : BlotterPayloadTranslatorBase<ProtoFollowingCreatedItem>
{
    private readonly IGetTraderAccountService _getTraderAccountService;

    public BlotterCopyFollowingCreatedEventTranslator(IGetTraderAccountService getTraderAccountService)
    {
        _getTraderAccountService = getTraderAccountService;
    }

    /// <summary>
    /// The property initializer runs once per translator instance, so every read returns the same
    /// single-element array object.
    /// </summary>
    public override BlotterItemType[] DomainItemTypes { get; } =
        [BlotterItemType.CopyFollowingCreated];

    public override ProtoBlotterItemType ProtoItemType => ProtoBlotterItemType.FollowingCreatedUpdateItem;

    protected override async Task<IBlotterItem> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoFollowingCreatedItem protoPayload,
        IPublicCancellationToken cancellationToken)
    {
        // If the lookup yields null, the null-conditional below turns depositCurrencyDigits into
        // null rather than throwing, and the null account is passed through as subTraderAccount.
        var traderAccount = await _getTraderAccountService.GetAsync(protoPayload.TraderLogin, cancellationToken);

        // No ROI data is read from this payload, so rois is an empty array and allTimeTwroiRate is
        // 0. analyticItemType is the enum member name that ToString gives for the proto item type.
        return new CopyFollowingCreatedBlotterItem(
            dynamicAndNotUniqueId: protoBlotterItem.ItemId,
            utcItemTime: UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
            analyticItemType: protoBlotterItem.ItemType.ToString(),

            copyInvestmentEventInfo: new CopyInvestmentEventInfo(
                strategyProviderName: protoPayload.StrategyProviderName,
                rois: Array.Empty<Domain.Copy.Roi.Roi>(),
                allTimeTwroiRate: 0M,
                depositCurrency: protoPayload.DepositCurrency,
                depositCurrencyDigits: traderAccount?.DepositCurrencyDigits,
                amount: protoPayload.ToMoneyWithPrecision(protoPayload.Investment),
                followerId: protoPayload.StrategyFollowerId,
                subTraderAccount: traderAccount
                ));
    }
}
