/*
 * Turns a protobuf Autochartist blotter payload into a domain AutochartistBlotterItem. The
 * payload's symbol alias is resolved through the symbol repository, and the payload itself is
 * converted by the injected Autochartist translator. Both results go into the item along with the
 * id, timestamp and type taken from the proto item.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Blotter;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Autochartist;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Translators;

namespace Mobile.Infrastructure.Blotter.Translators;

public class BlotterAutochartistEventTranslator : BlotterPayloadTranslatorBase<ProtoCIDAutochartist>
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BlotterAutochartistEventTranslator));
        private readonly IAutochartistTranslator _autochartistTranslator;
        private readonly ISymbolRepository _symbolRepository;

        public BlotterAutochartistEventTranslator(
            IAutochartistTranslator autochartistTranslator,
            ISymbolRepository symbolRepository)
        {
            _autochartistTranslator = autochartistTranslator;
            _symbolRepository = symbolRepository;
        }

        public override ProtoBlotterItemType ProtoItemType { get; } = ProtoBlotterItemType.BlotterAutochartist;
        public override BlotterItemType[] DomainItemTypes { get; } = { AutochartistBlotterItem.BlotterItemType };

        /// <summary>
        /// Awaits ReadyAsync before the alias lookup, so the lookup runs only after the repository
        /// reports readiness. A failed lookup is logged as a warning rather than thrown, and the
        /// result's SymbolModel is returned as it is, which may be null.
        /// </summary>
        private async Task<ISymbol?> GetSymbolAsync(string autochartistAlias, IPublicCancellationToken cancellationToken)
        {
            await _symbolRepository.ReadyAsync(cancellationToken);
            var symbolModelPromiseResult = await _symbolRepository.GetSymbolByAutochartistAlias(autochartistAlias, cancellationToken);
            if (symbolModelPromiseResult.Succeed == false)
            {
                _logger.Warn($"Cannot find autochartist symbol {autochartistAlias}");
            }

            return symbolModelPromiseResult.SymbolModel;
        }

        protected override async Task<IBlotterItem> TranslateAsync(
            ProtoBlotterItem protoBlotterItem,
            ProtoCIDAutochartist payload,
            IPublicCancellationToken cancellationToken)
        {
            // The symbol can be null when the alias is unknown; the blotter item is still created
            // with it, so code reading the item must handle a missing symbol.
            var symbol = await GetSymbolAsync(payload.Symbol, cancellationToken);
            var autochartist = _autochartistTranslator.ToDomain(payload);
            return new AutochartistBlotterItem(
                protoBlotterItem.ItemId,
                UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
                protoBlotterItem.ItemType.ToString(),
                symbol,
                autochartist);
        }
    }
