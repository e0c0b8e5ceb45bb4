/*
 * Turns a blotter execution event for a withdrawal into a WithdrawalBlotterItem. It reads the
 * event's deposit/withdraw section and resolves the trader account by login. It then converts the
 * delta and the balance to money using the event's own precision.
 */
using Core.Container;
using Core.Protobuf.Blotter;
using Core.Protobuf.Server.Common;
using Core.Protobuf.Common.Extensions;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Blotter.Translators.Extensions;

namespace Mobile.Infrastructure.Blotter.Translators;

public class BlotterWithdrawalEventTranslator
    : BlotterPayloadTranslatorBase<ProtoCSBlotterExecutionEvent>
{
    private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;

    public override ProtoBlotterItemType ProtoItemType { get; } =
        ProtoBlotterItemType.WithdrawalItem;

    public override BlotterItemType[] DomainItemTypes { get; } =
    [
        BlotterItemType.Withdrawal
    ];

    public BlotterWithdrawalEventTranslator(
        ILoginableLinkedAccountRepository cloudCredentialsRepository)
    {
        _loginableLinkedAccountRepository = cloudCredentialsRepository;
    }

    protected override async Task<IBlotterItem?> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoCSBlotterExecutionEvent protoPayload,
        IPublicCancellationToken cancellationToken)
    {
        // Execution events without a deposit/withdraw section produce no item; null is returned
        // before any account lookup.
        var protoExecutionEvent = protoPayload.DepositWithdraw;
        if (protoExecutionEvent is null)
            return null;

        var traderAccount = await _loginableLinkedAccountRepository
            .GetTraderAccountAsync(protoPayload.TraderLogin, cancellationToken);
        // Abs makes the withdrawn sum positive whatever sign the delta has; for example, a delta
        // of -150.00 becomes 150.00. The balance below keeps its sign.
        var sum = Math
            .Abs(protoExecutionEvent.ToMoneyWithPrecision(protoExecutionEvent.Delta));
        var balance = protoExecutionEvent
            .ToMoneyWithPrecision(protoExecutionEvent.Balance);
        var itemDate = UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp);
        var model = new WithdrawalBlotterItem(
            protoBlotterItem.ItemId,
            itemDate,
            protoBlotterItem.ItemType.ToString(),
            sum,
            protoExecutionEvent.ExternalNote,
            protoExecutionEvent.BalanceHistoryId,
            balance,
            traderAccount);

        return model;
    }
}
