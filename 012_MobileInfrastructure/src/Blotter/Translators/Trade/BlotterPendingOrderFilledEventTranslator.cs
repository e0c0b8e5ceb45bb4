/*
 * Builds a PendingOrderFilledBlotterItem from an execution-event payload that carries both the
 * filled Order and the resulting Position. The order supplies side, order type and order id. The
 * position supplies size, position id, units and price. The trader account is resolved from the
 * payload's login.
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
    public class BlotterPendingOrderFilledEventTranslator(ILoginableLinkedAccountRepository cloudCredentialsRepository)
        : BlotterPayloadTranslatorBase<ProtoCSBlotterExecutionEvent>
    {
        private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository = cloudCredentialsRepository;

        public override ProtoBlotterItemType ProtoItemType { get; } = ProtoBlotterItemType.PendingOrderFilledEvent;

        public override BlotterItemType[] DomainItemTypes { get; } = { PendingOrderFilledBlotterItem.BlotterItemType };

        protected override async Task<IBlotterItem?> TranslateAsync(ProtoBlotterItem protoBlotterItem,
            ProtoCSBlotterExecutionEvent payload, IPublicCancellationToken cancellationToken)
        {
            // All three are required because the fields below read from both Order and Position.
            // Any one missing yields null.
            if (payload.SymbolName.IsNullOrEmpty() || payload.Position is null || payload.Order is null)
            {
                return null;
            }

            ICIdTraderAccount traderAccount = await _loginableLinkedAccountRepository.GetTraderAccountAsync(payload.TraderLogin, cancellationToken);

            // The size is taken from the position, while the trade side is taken from the order,
            // unlike the market-order translator.
            var eventInfo = new PendingOrderFilledEventInfo(payload.Position.TradeData.ToBlotterSize(),
                payload.SymbolName,
                payload.Order.TradeData.TradeSide.ToTradeSide(),
                payload.Order.ToOrderType(),
                null,
                null,
                payload.Order.OrderId,
                payload.Position.PositionId,
                payload.Position.TradeData.MeasurementUnits,
                payload.Position.Price,
                traderAccount);

            // The item timestamp is converted from Unix milliseconds.
            return new PendingOrderFilledBlotterItem(protoBlotterItem.ItemId,
                UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp), protoBlotterItem.ItemType.ToString(), eventInfo);
        }
    }
}
