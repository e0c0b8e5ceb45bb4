/*
 * Builds an OrderRejectedBlotterItem from an execution-event payload. It requires a symbol name
 * and an Order, and resolves the trader account from the payload's login. Size, lot size, side,
 * order type, id and entry price come from the Order. The reject reason comes from the optional
 * Deal.
 */
using Core.Container;
using Core.Protobuf.Blotter;
using Core.Protobuf.Server.Common;
using Core.Protobuf.Server.Extensions;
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
    public class BlotterOrderRejectedEventTranslator(ILoginableLinkedAccountRepository cloudCredentialsRepository)
        : BlotterPayloadTranslatorBase<ProtoCSBlotterExecutionEvent>
    {
        private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository = cloudCredentialsRepository;

        public override ProtoBlotterItemType ProtoItemType { get; } = ProtoBlotterItemType.OrderRejectedEvent;

        public override BlotterItemType[] DomainItemTypes { get; } = { OrderRejectedBlotterItem.BlotterItemType };

        protected override async Task<IBlotterItem?> TranslateAsync(ProtoBlotterItem protoBlotterItem,
            ProtoCSBlotterExecutionEvent payload, IPublicCancellationToken cancellationToken)
        {
            // Only Order is required here. Deal may be absent, which is handled below.
            if (payload.SymbolName.IsNullOrEmpty() || payload.Order is null)
            {
                return null;
            }

            ICIdTraderAccount traderAccount = await _loginableLinkedAccountRepository.GetTraderAccountAsync(payload.TraderLogin, cancellationToken);

            // The entry price is cast to decimal. If there is no Deal, the reject reason becomes
            // an empty string rather than null.
            var eventInfo = new OrderRejectedEventInfo(payload.Order.TradeData.ToBlotterSize(),
                payload.Order.TradeData.LotSize,
                payload.SymbolName,
                payload.Order.TradeData.TradeSide.ToTradeSide(),
                payload.Order.ToOrderType(),
                null,
                null,
                 payload.Order.OrderId,
                (decimal)payload.Order.GetEntryPrice(),
                payload.Deal?.RejectReason ?? string.Empty,
                traderAccount);

            // The timestamp is converted from Unix milliseconds, and the enum name is used as the
            // item type string.
            return new OrderRejectedBlotterItem(protoBlotterItem.ItemId,
                UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp), protoBlotterItem.ItemType.ToString(), eventInfo);
        }
    }
}
