/*
 * Translates positions in two ways: one at a time with a caller-supplied symbol, returning
 * IPosition directly, or as a batch.
 */
using System.Collections.Generic;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Infrastructure.Server.Translators;

public interface IProtoPositionToPositionAsyncTranslator
{
    IPosition ToDomain(ProtoPosition protoPosition, ISymbol symbolModel);
    /// <summary>
    /// The batch path resolves to a promise of a TranslatedItemsResult of positions.
    /// </summary>
    IPromise<TranslatedItemsResult<IPosition>> ToDomain(IEnumerable<ProtoPosition> protoObjects);
}
