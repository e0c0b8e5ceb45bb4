/*
 * Converts a paid-commissions entry from the protobuf blotter feed into a
 * CopyPaidCommissionsBlotterItem. TranslateAsync awaits the trader account for the payload's
 * TraderLogin, then formats the balance-history id and converts the envelope timestamp. Each fee,
 * the total and the balance go through the payload's ToMoneyWithPrecision extension. Although the
 * declared result is nullable, this implementation always returns a new item.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.Common.Extensions;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Translators.Copy;

public sealed class BlotterCopyPaidCommissionsEventTranslator : BlotterPayloadTranslatorBase<ProtoPaidCommissionsItem>
{
    private readonly IGetTraderAccountService _accountService;

    public BlotterCopyPaidCommissionsEventTranslator(IGetTraderAccountService accountService)
    {
        _accountService = accountService;
    }

    public override ProtoBlotterItemType ProtoItemType => ProtoBlotterItemType.PaidCommissionsItem;

    /// <summary>
    /// Created once per instance by the initializer, so reads share one array.
    /// </summary>
    public override BlotterItemType[] DomainItemTypes { get; } = [BlotterItemType.CopyPaidCommissions];

    protected override async Task<IBlotterItem?> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoPaidCommissionsItem protoPayload,
        IPublicCancellationToken cancellationToken)
    {
        // The account is passed on as subAccountTraderAccount, whether or not it is null.
        var traderAccount = await _accountService.GetAsync(protoPayload.TraderLogin, cancellationToken);
        // Here the id passes through BalanceHistoryIdFormatter, whereas the received-commissions
        // translator passes BalanceHistoryId through unchanged.
        var balanceHistoryId = BalanceHistoryIdFormatter.Format(protoPayload.BalanceHistoryId);
        var date = UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp);

        // TotalFee becomes receivedAmount. The item carries followerId but no volume fee, unlike
        // the received-commissions item.
        return new CopyPaidCommissionsBlotterItem(
            dynamicAndNotUniqueId: protoBlotterItem.ItemId,
            utcItemTime: date,
            analyticItemType: protoBlotterItem.ItemType.ToString(),
            receivedAmount: protoPayload.ToMoneyWithPrecision(protoPayload.TotalFee),
            transactionId: balanceHistoryId,
            currentBalance: protoPayload.ToMoneyWithPrecision(protoPayload.Balance),
            currency: protoPayload.Currency,
            strategyProviderName: protoPayload.StrategyProviderName,
            strategyProviderId: protoPayload.StrategyProviderId,
            managementFee: protoPayload.ToMoneyWithPrecision(protoPayload.ManagementFee),
            performanceFee: protoPayload.ToMoneyWithPrecision(protoPayload.PerformanceFee),
            followerId: protoPayload.FollowerId,
            subAccountTraderAccount: traderAccount);
    }
}
