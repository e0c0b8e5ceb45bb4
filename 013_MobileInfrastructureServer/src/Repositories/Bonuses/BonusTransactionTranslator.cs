using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Bonuses;

namespace Mobile.Infrastructure.Server.Repositories.Bonuses;

/// <summary>
/// A bonus change of the account: a positive delta is a bonus deposit, a negative one a
/// withdrawal; the value keeps the sign. The message carries no note and no conversion mark.
/// </summary>
[Export(typeof(IBonusTransactionTranslator))]
public sealed class BonusTransactionTranslator : IBonusTransactionTranslator
{
    public IBonusTransaction ToDomain(ProtoBonusDepositWithdraw protoObject)
    {
        var value = ProtoMoneyDigitsExtensions.ToMoneyWithPrecision(protoObject.Delta, protoObject.MoneyDigits);
        return new BonusTransaction(
            protoObject.BonusHistoryId,
            value >= 0 ? BonusType.Deposit : BonusType.Withdrawal,
            false,
            value,
            string.Empty,
            protoObject.GetCreationStamp());
    }
}
