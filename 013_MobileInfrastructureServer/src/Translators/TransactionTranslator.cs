using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Trade;

namespace Mobile.Infrastructure.Server.Translators;

/// <summary>
/// A balance change of the account as a deposit (a positive delta) or a withdrawal (a negative
/// one); the amount is the change without its sign, the balance the one after it. A closed
/// position's result keeps its sign.
/// </summary>
[Export(typeof(ITransactionTranslator))]
public sealed class TransactionTranslator : ITransactionTranslator
{
    public ITransaction ToDomain(ProtoDepositWithdraw protoDepositWithdraw)
    {
        var isDeposit = protoDepositWithdraw.Delta >= 0;
        var isClosePosition = protoDepositWithdraw.ShouldSerializeChangeBalanceType() &&
                              protoDepositWithdraw.ChangeBalanceType == ProtoChangeBalanceType.BALANCE_CLOSE_POSITION;
        return new Transaction
        {
            Id = protoDepositWithdraw.BalanceHistoryId,
            TransactionTime = protoDepositWithdraw.GetCreationStamp(),
            ChangeBalanceType = isClosePosition ? ChangeBalanceType.ClosePosition : isDeposit ? ChangeBalanceType.Deposit : ChangeBalanceType.Withdraw,
            TransactionType = isClosePosition ? TransactionType.ClosePosition : isDeposit ? TransactionType.Deposit : TransactionType.Withdraw,
            Amount = protoDepositWithdraw.ToMoneyWithPrecision(isClosePosition ? protoDepositWithdraw.Delta : Math.Abs(protoDepositWithdraw.Delta)),
            Balance = protoDepositWithdraw.ToMoneyWithPrecision(protoDepositWithdraw.Balance),
            ExternalNote = protoDepositWithdraw.ShouldSerializeExternalNote() ? protoDepositWithdraw.ExternalNote : null,
        };
    }
}
