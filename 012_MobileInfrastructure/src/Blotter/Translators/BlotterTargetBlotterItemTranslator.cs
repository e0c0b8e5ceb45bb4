/*
 * Turns a blotter item carrying a trading-central target payload into a TargetBlotterItem. It
 * builds a target model from the payload's symbol and term, fills it through the injected targets
 * translator, and resolves the matching symbol from the repository. It then wraps the model and
 * symbol with the item's id, timestamp and type name. A failed symbol lookup only logs a warning,
 * and the item is still built with whatever SymbolModel the result holds.
 */
using Core.Container;
using Core.Protobuf.Blotter;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Extensions;
using Mobile.Infrastructure.Server.Trading.Signals.Bbsp;
using Mobile.Infrastructure.Server.Trading.Signals.TradingCentral;
using Mobile.Domain.Trading.Signals.TradingCentral;
using Mobile.Domain.Trading.Signals.Common;
namespace Mobile.Infrastructure.Blotter.Translators;

public class BlotterTargetBlotterItemTranslator
: BlotterPayloadTranslatorBase<ProtoCIDTradingCentral>
{
    private readonly ISymbolRepository _symbolRepository;
    private readonly ITradingCentralTargetsTranslator _tradingCentralTargetsTranslator;

    public override ProtoBlotterItemType ProtoItemType { get; } = ProtoBlotterItemType.TargetItem;

    /// <summary>
    /// BlotterTranslatorsMap routes items by these values: proto TargetItem maps to this single
    /// domain type, and the reverse lookup finds this translator for it.
    /// </summary>
    public override BlotterItemType[] DomainItemTypes { get; } =
    [
        TargetBlotterItem.BlotterItemType
    ];

    public BlotterTargetBlotterItemTranslator(
        ITradingCentralTargetsTranslator tradingCentralTargetsTranslator,
        ISymbolRepository symbolRepository)
    {
        _tradingCentralTargetsTranslator = tradingCentralTargetsTranslator;
        _symbolRepository = symbolRepository;
    }

    protected override async Task<IBlotterItem?> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoCIDTradingCentral payload,
        IPublicCancellationToken cancellationToken)
    {
        // The model starts with only symbol and term; Update must run after construction to apply
        // the rest of the translated target data.
        var targetModel = new TradingCentralTarget(
            payload.Symbol,
            payload.Term.ToDomain());
        var targetData = _tradingCentralTargetsTranslator.ToDomain(payload);
        targetModel.Update(targetData);

        // The lookup uses the alias as the model exposes it after Update, not the raw payload
        // field.
        var symbol = await GetSymbolAsync(targetModel.SymbolAlias, cancellationToken);

        // UtcItemTimestamp is read as milliseconds since the Unix epoch.
        var itemDate = UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp);
        var model = new TargetBlotterItem(
            protoBlotterItem.ItemId,
            itemDate,
            protoBlotterItem.ItemType.ToString(),
            targetModel,
            symbol);
        return model;
    }

    private async Task<ISymbol?> GetSymbolAsync(string symbolAlias, IPublicCancellationToken cancellationToken)
    {
        // The repository must report ready before the alias lookup, so this await comes first.
        await _symbolRepository
            .ReadyAsync(cancellationToken);

        var result = await _symbolRepository
            .GetSymbolByTradingCentralAlias(symbolAlias, cancellationToken);

        // A missing symbol is not an error here; it is logged and the result's SymbolModel is
        // still returned.
        if (!result.Succeed)
            _logger.Warn($"Cannot find trading central symbol {symbolAlias}");
        
        return result.SymbolModel;
    }

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BlotterTargetBlotterItemTranslator));
}
