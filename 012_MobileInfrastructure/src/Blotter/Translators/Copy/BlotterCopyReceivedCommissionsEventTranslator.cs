/*
 * Converts a received-commissions entry from the protobuf blotter feed into a
 * CopyReceivedCommissionsBlotterItem. TranslateAsync awaits one trader-account lookup by the
 * payload's TraderLogin, then builds the item directly from envelope and payload fields. Each
 * monetary value goes through the payload's ToMoneyWithPrecision extension. Although the declared
 * result is nullable, a new item is always returned.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.Common.Extensions;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Translators.Copy;

public sealed class BlotterCopyReceivedCommissionsEventTranslator
    : BlotterPayloadTranslatorBase<ProtoReceivedCommissionsItem>
{
    private readonly IGetTraderAccountService _accountService;

    public BlotterCopyReceivedCommissionsEventTranslator(IGetTraderAccountService accountService)
    {
        _accountService = accountService;
    }

    public override ProtoBlotterItemType ProtoItemType => ProtoBlotterItemType.ReceivedCommissionsItem;

    /// <summary>
    /// A single array, built once per instance and returned on every read.
    /// </summary>
    public override BlotterItemType[] DomainItemTypes { get; } = [BlotterItemType.CopyReceivedCommissions];

    protected override async Task<IBlotterItem?> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoReceivedCommissionsItem protoPayload,
        IPublicCancellationToken cancellationToken)
    {
        // A null account is stored as subTraderAccount unchanged; nothing else in the method
        // depends on it.
        var traderAccount = await _accountService.GetAsync(protoPayload.TraderLogin, cancellationToken);

        // BalanceHistoryId goes in unformatted as transactionId. Unlike the paid-commissions item,
        // volumeFee is included and followerId is not.
        return new CopyReceivedCommissionsBlotterItem(
            dynamicAndNotUniqueId: protoBlotterItem.ItemId,
            utcItemTime: UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
            analyticItemType: protoBlotterItem.ItemType.ToString(),
            receivedAmount: protoPayload.ToMoneyWithPrecision(protoPayload.TotalFee),
            transactionId: protoPayload.BalanceHistoryId,
            currentBalance: protoPayload.ToMoneyWithPrecision(protoPayload.Balance),
            currency: protoPayload.Currency,
            strategyProviderName: protoPayload.StrategyProviderName,
            strategyProviderId: protoPayload.StrategyProviderId,
            managementFee: protoPayload.ToMoneyWithPrecision(protoPayload.ManagementFee),
            performanceFee: protoPayload.ToMoneyWithPrecision(protoPayload.PerformanceFee),
            volumeFee: protoPayload.ToMoneyWithPrecision(protoPayload.VolumeFee),
            subTraderAccount: traderAccount);
    }
}
