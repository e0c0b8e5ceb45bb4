/*
 * Translates a batch of protobuf orders into domain orders and delivers a TranslatedItemsResult
 * through a promise rather than a Task.
 */
using System.Collections.Generic;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Promises;
using Mobile.Domain.Trading.Orders;

namespace Mobile.Infrastructure.Server.Translators;

public interface IProtoOrderToOrderAsyncTranslator
{
    IPromise<TranslatedItemsResult<IOrder>> ToDomain(IEnumerable<ProtoOrder> protoOrders);
}
