using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Trade;

namespace Mobile.Infrastructure.Server.Translators;

/// <summary>
/// A balance change of the account as a deposit (a positive delta) or a withdrawal (a negative
/// one); the amount is the change without its sign, the balance the one after it.
/// </summary>
[Export(typeof(ITransactionTranslator))]
public sealed class TransactionTranslator : ITransactionTranslator
{
    public ITransaction ToDomain(ProtoDepositWithdraw protoDepositWithdraw)
    {
        var isDeposit = protoDepositWithdraw.Delta >= 0;
        return new Transaction
        {
            Id = protoDepositWithdraw.BalanceHistoryId,
            TransactionTime = protoDepositWithdraw.GetCreationStamp(),
            ChangeBalanceType = isDeposit ? ChangeBalanceType.Deposit : ChangeBalanceType.Withdraw,
            TransactionType = isDeposit ? TransactionType.Deposit : TransactionType.Withdraw,
            Amount = protoDepositWithdraw.ToMoneyWithPrecision(Math.Abs(protoDepositWithdraw.Delta)),
            Balance = protoDepositWithdraw.ToMoneyWithPrecision(protoDepositWithdraw.Balance),
            ExternalNote = protoDepositWithdraw.ShouldSerializeExternalNote() ? protoDepositWithdraw.ExternalNote : null,
        };
    }
}
