/*
 * Turns a broker-message blotter item from the server into one of three domain items, chosen by
 * the payload's action: news, affected symbols or create new order. Each action has a plain and a
 * WithImage item type, picked by whether the payload's ImageUrl has characters, and the chosen
 * type's name is passed to the item as text. Only the create-order case awaits anything: it
 * resolves the symbol through the symbol repository before the item is built.
 */
using System.Threading.Tasks;
using Core.Protobuf.Blotter;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Blotter.Events.BrokerMessages;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Traders;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Time;

namespace Mobile.Infrastructure.Blotter.Translators.BrokerMessages {
    public class BlotterBrokerMessageEventTranslator : BlotterPayloadTranslatorBase<ProtoBlotterCustomMessage> {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BlotterBrokerMessageEventTranslator));
        private readonly ISymbolRepository _symbolRepository;

        public BlotterBrokerMessageEventTranslator(ISymbolRepository symbolRepository) {
            _symbolRepository = symbolRepository;
            DomainItemTypes = [
                BlotterItemType.BrokerMessageNews, BlotterItemType.BrokerMessageNewsWithImage,
                BlotterItemType.BrokerMessageOpenAffectedSymbols, BlotterItemType.BrokerMessageOpenAffectedSymbolsWithImage,
                BlotterItemType.BrokerMessageCreateNewOrder, BlotterItemType.BrokerMessageCreateNewOrderWithImage
            ];
        }

        public override ProtoBlotterItemType ProtoItemType => ProtoBlotterItemType.BrokerMessage;

        public override BlotterItemType[] DomainItemTypes { get; }

        protected override async Task<IBlotterItem?> TranslateAsync(ProtoBlotterItem protoBlotterItem, ProtoBlotterCustomMessage protoPayload,
            IPublicCancellationToken cancellationToken) {
            // The server timestamp is in milliseconds and is converted once here for whichever
            // item gets built.
            var dateTime = protoBlotterItem.UtcItemTimestamp.GetDateTimeFromMilliseconds();
            var imageUrl = protoPayload.ImageUrl.HasChars();
            switch (protoPayload.Action) {
                case ProtoBlotterBrokerMessageActionTypes.OpenNews:
                    var news = imageUrl ? BlotterItemType.BrokerMessageNewsWithImage : BlotterItemType.BrokerMessageNews;
                    return new BrokerMessageNewsItem(protoBlotterItem.ItemId, news, dateTime, news.ToString(), protoPayload.Title,
                        protoPayload.ImageUrl, protoPayload.Description, protoPayload.Body);
                case ProtoBlotterBrokerMessageActionTypes.OpenAffectedSymbols:
                    var affectedSymbols = imageUrl ? BlotterItemType.BrokerMessageAffectedSymbolsWithImage : BlotterItemType.BrokerMessageAffectedSymbols;
                    return new BrokerMessageAffectedSymbolsItem(protoBlotterItem.ItemId, affectedSymbols, dateTime, affectedSymbols.ToString(),
                        protoPayload.Title, protoPayload.ImageUrl, protoPayload.Description, protoPayload.Body, protoPayload.Symbol);
                case ProtoBlotterBrokerMessageActionTypes.CreateNewOrder:
                    var createNewOrder = imageUrl ? BlotterItemType.BrokerMessageCreateNewOrderWithImage : BlotterItemType.BrokerMessageCreateNewOrder;
                    // The payload symbol is resolved through the repository's alias lookup, and
                    // the item is built even when that lookup fails.
                    var symbol = await GetSymbolAsync(protoPayload.Symbol, cancellationToken);
                    // Direction text BUY in any letter case becomes Buy; every other value,
                    // including unexpected ones, becomes Sell.
                    var direction = protoPayload.Direction.ToTradeSide();
                    return new BrokerMessageCreateNewOrderItem(protoBlotterItem.ItemId, createNewOrder, dateTime, createNewOrder.ToString(),
                        protoPayload.Title, protoPayload.ImageUrl, protoPayload.Description, protoPayload.Body, symbol, direction);
                default:
                    // An unrecognised action produces no item: null is returned and only a warning
                    // is logged.
                    _logger.Warn("Unexpected action={" + protoPayload.Action + "}");
                    return null;
            }
        }

        /// <summary>
        /// Waits for the repository to be ready before the alias lookup. A failed lookup is logged
        /// but not thrown, and the result's SymbolModel is returned as it is, which the nullable
        /// return type allows to be null.
        /// </summary>
        private async Task<ISymbol?> GetSymbolAsync(string symbol, IPublicCancellationToken cancellationToken) {
            await _symbolRepository.ReadyAsync(cancellationToken);
            var getSymbolModelResult = await _symbolRepository.GetSymbolByAutochartistAlias(symbol, cancellationToken);
            if (!getSymbolModelResult.Succeed) {
                _logger.Warn($"Cannot find symbol {symbol}");
            }

            return getSymbolModelResult.SymbolModel;
        }
    }
}
