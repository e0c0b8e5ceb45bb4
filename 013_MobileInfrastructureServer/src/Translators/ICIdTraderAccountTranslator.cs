/*
 * Converts a ProtoCHCtidTraderAccount protobuf message into the domain ICIdTraderAccount type.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Account;

namespace Mobile.Infrastructure.Server.Translators;

public interface ICIdTraderAccountTranslator
{
    ICIdTraderAccount ToDomain(ProtoCHCtidTraderAccount protoObject);
}
