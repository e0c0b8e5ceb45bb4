/*
 * Builds a MarketOrderFilledBlotterItem from an execution-event payload. The base class routes the
 * payload here by ProtoItemType. The translator checks the fields it needs, looks up the trader
 * account by login, and then copies size, symbol, side, position id, units and price from the
 * payload's Position. An item whose payload lacks them yields null.
 */
using Core.Container;
using Core.Protobuf.Blotter;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Blotter.Events.Trade;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Server.Extensions;
using System.Threading.Tasks;
using static Mobile.Infrastructure.Blotter.Translators.Extensions.LoginableLinkedAccountRepositoryExtensions;
using static Mobile.Infrastructure.Blotter.Translators.Extensions.ProtoTradeDataExtensions;


namespace Mobile.Infrastructure.Blotter.Translators.Trade
{
    /// <summary>
    /// The constructor argument is named cloudCredentialsRepository but is stored as the
    /// linked-account repository used for the account lookup.
    /// </summary>
    public class BlotterMarketOrderFilledEventTranslator(ILoginableLinkedAccountRepository cloudCredentialsRepository)
        : BlotterPayloadTranslatorBase<ProtoCSBlotterExecutionEvent>
    {
        private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository = cloudCredentialsRepository;

        public override ProtoBlotterItemType ProtoItemType { get; } = ProtoBlotterItemType.MarketOrderFilledEvent;

        public override BlotterItemType[] DomainItemTypes { get; } = { MarketOrderFilledBlotterItem.BlotterItemType };

        protected override async Task<IBlotterItem?> TranslateAsync(ProtoBlotterItem protoBlotterItem,
            ProtoCSBlotterExecutionEvent payload, IPublicCancellationToken cancellationToken)
        {
            // Returning null here lets ProtoBlotterItemTranslator either drop the item or show a
            // placeholder, depending on ShowTestTools.
            if (payload.SymbolName.IsNullOrEmpty() || payload.Position is null)
            {
                return null;
            }

            ICIdTraderAccount traderAccount = await _loginableLinkedAccountRepository.GetTraderAccountAsync(payload.TraderLogin, cancellationToken);

            // The trade side comes from the position's trade data, and two arguments are passed as
            // null.
            var eventInfo = new MarketOrderFilledEventInfo(payload.Position.TradeData.ToBlotterSize(),
                payload.SymbolName,
                payload.Position.TradeData.TradeSide.ToTradeSide(),
                null,
                null,
                 payload.Position.PositionId,
                payload.Position.TradeData.MeasurementUnits,
                payload.Position.Price,
                traderAccount);

            // The timestamp is read as Unix milliseconds, and the item type string is the proto
            // enum's name.
            return new MarketOrderFilledBlotterItem(protoBlotterItem.ItemId,
                UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp), protoBlotterItem.ItemType.ToString(), eventInfo);
        }
    }
}
