/*
 * Maps a ProtoDepositWithdraw message to a domain ITransaction.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Trade;

namespace Mobile.Infrastructure.Server.Translators;

public interface ITransactionTranslator
{
    ITransaction ToDomain(ProtoDepositWithdraw protoDepositWithdraw);
}
