using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Mobile.Domain.Deals;
using Mobile.Domain.NewPositions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Orders;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Deals;

/// <summary>
/// Builds a position's details from the server's reply: the position and its deals, all on the
/// position's symbol. The reply carries no orders, protection changes or swap records, so those
/// stay empty.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IPositionDetailsTranslator))]
public sealed class PositionDetailsTranslator : AsyncSymbolDependentTranslatorBase2<ProtoPositionDetailsRes, IPositionDetails>, IPositionDetailsTranslator
{
    private readonly IProtoPositionToPositionTranslator _positionTranslator;
    private readonly IProtoDealToDealTranslator _dealTranslator;

    public PositionDetailsTranslator(ISymbolRepository symbolRepository, IProtoPositionToPositionTranslator positionTranslator, IProtoDealToDealTranslator dealTranslator)
        : base(symbolRepository)
    {
        _positionTranslator = positionTranslator;
        _dealTranslator = dealTranslator;
    }

    public async Task<TranslatedItemResult<IPositionDetails>> ToDomain(ProtoPositionDetailsRes protoPositionDetailsRes, IPublicCancellationToken publicCancellationToken)
    {
        // This check must come first because GetSymbolId reads Position.TradeData.SymbolId without
        // null checks; a missing reply, position or trade data gives Failed, not an exception.
        if (protoPositionDetailsRes?.Position?.TradeData == null)
        {
            return TranslatedItemResult<IPositionDetails>.Failed;
        }

        var result = await TranslateAsync(protoPositionDetailsRes, publicCancellationToken);
        // Every result other than Ok becomes Failed.
        return result is Ok<IPositionDetails> ok ? new TranslatedItemResult<IPositionDetails>(ok.Value) : TranslatedItemResult<IPositionDetails>.Failed;
    }

    protected override long GetSymbolId(ProtoPositionDetailsRes proto) => proto.Position.TradeData.SymbolId;

    /// <summary>
    /// The deals keep the reply's order, and each deal is translated with the position's symbol.
    /// </summary>
    protected override IPositionDetails DoTranslate(ProtoPositionDetailsRes proto, ISymbol symbol) =>
        new PositionDetails(
            proto.Deal.Select(d => _dealTranslator.Translate(d, symbol)).ToArray(),
            Array.Empty<IOrder>(),
            _positionTranslator.Translate(proto.Position, symbol),
            Array.Empty<IStopLossLanmeTorChangeRecord>(),
            Array.Empty<ISwapCalculationRecord>(),
            symbol);
}
