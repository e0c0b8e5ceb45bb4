/*
 * Synchronously converts a protobuf order into a domain IOrder using a symbol supplied by the
 * caller.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Orders;

namespace Mobile.Infrastructure.Server.Translators;

public interface IProtoOrderToOrderTranslator
{
    IOrder Translate(ProtoOrder protoOrder, ISymbol symbol);
}
