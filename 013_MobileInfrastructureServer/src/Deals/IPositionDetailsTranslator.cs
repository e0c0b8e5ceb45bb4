/*
 * Asynchronously translates a protobuf position details response into IPositionDetails wrapped in
 * a TranslatedItemResult, with cancellation.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Trading.Orders;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.Deals;

public interface IPositionDetailsTranslator
{
    Task<Translators.TranslatedItemResult<IPositionDetails>> ToDomain( ProtoPositionDetailsRes protoPositionDetailsRes, IPublicCancellationToken publicCancellationToken );
}
