using Core.Protobuf.Server.Common;
using Mobile.Domain.Trade;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// The transactions tab's rows: a balance change is a deposit or a withdrawal by its sign, with the
/// amount unsigned, unless it is a closed position's result, which keeps its sign.
/// </summary>
public class TransactionTranslatorTests
{
    [Theory]
    [InlineData(50_000L, null, TransactionType.Deposit, 500.0)]
    [InlineData(-25_000L, null, TransactionType.Withdraw, 250.0)]
    [InlineData(-250L, ProtoChangeBalanceType.BALANCE_CLOSE_POSITION, TransactionType.ClosePosition, -2.5)]
    public void A_balance_change_is_a_deposit_a_withdrawal_or_a_closed_positions_result(long delta, ProtoChangeBalanceType? type, TransactionType expected, double amount)
    {
        var change = new ProtoDepositWithdraw { BalanceHistoryId = 1, ChangeTimestamp = 1_765_000_000_000, Delta = delta, Balance = 100_000, MoneyDigits = 2 };
        if (type.HasValue) change.ChangeBalanceType = type.Value;

        var transaction = new TransactionTranslator().ToDomain(change);

        Assert.Equal((expected, (decimal)amount), (transaction.TransactionType, transaction.Amount));
    }
}
