/*
 * Holds the translation shared by every position-closed translator. A subclass sets only
 * ProtoItemType. This method reads the deal, its optional close detail and the position, resolves
 * the trader account, and builds a PositionClosedBlotterItem. The incoming item type decides both
 * the PositionClosedType and the item's type string, so subclasses need no logic of their own.
 */
using Core.Container;using Core.Protobuf.Blotter;using Core.Protobuf.Server.Common;using Core.Tools.Cancellation;using Core.Tools.Extensions;using Core.Tools.Time;using Mobile.Domain.Blotter.Events;using Mobile.Domain.Blotter.Events.Trade;
using Mobile.Domain.CId.Account;using Mobile.Domain.Deals;using Mobile.Domain.Extensions;using Mobile.Domain.Repositories.Account;using Mobile.Domain.Traders;using Mobile.Infrastructure.Server;using Mobile.Infrastructure.Server.Extensions;using static Core.Protobuf.Common.Extensions.ProtoMoneyDigitsExtensions;using static
Mobile.Infrastructure.Blotter.Translators.Extensions.LoginableLinkedAccountRepositoryExtensions;using static Mobile.Infrastructure.Blotter.Translators.Extensions.ProtoDealExtensions;
using System.Threading.Tasks;
namespace Mobile.Infrastructure.Blotter.Translators.Trade
{
    public abstract class BlotterPositionClosedEventTranslatorBase : BlotterPayloadTranslatorBase<ProtoCSBlotterExecutionEvent>
    {
        private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;

        protected BlotterPositionClosedEventTranslatorBase(ILoginableLinkedAccountRepository cloudCredentialsRepository)
        {
            _loginableLinkedAccountRepository = cloudCredentialsRepository;
        }

        protected override async Task<IBlotterItem?> TranslateAsync(ProtoBlotterItem protoBlotterItem,
            ProtoCSBlotterExecutionEvent payload, IPublicCancellationToken cancellationToken)
        {
            var protoPosition = payload.Position;
            var protoDeal = payload.Deal;
            // The close detail is optional, and each use of it below goes through ?. so that a
            // missing detail gives null or default values.
            var protoClosePositionDetail = protoDeal.ClosePositionDetail;
            // Stop loss and lanmeTor are null when there is no close detail. Otherwise
            // ThenNullable ties each value to its ShouldSerialize flag.
            var stopLoss = protoClosePositionDetail?.ShouldSerializeStopLoss().ThenNullable(protoClosePositionDetail.StopLoss);
            var lanmeTor = protoClosePositionDetail?.ShouldSerializeLanmeTor().ThenNullable(protoClosePositionDetail.LanmeTor);
            var positionClosedType = protoBlotterItem.ItemType;

            ICIdTraderAccount traderAccount = await _loginableLinkedAccountRepository.GetTraderAccountAsync(payload.TraderLogin, cancellationToken);
            // The same item type that routed the payload to a subclass is mapped here to the
            // domain closed type, and it is reused as the type string below.
            var type = positionClosedType.ToPositionClosedType();

            // Price, deal type, deal id and size come from the deal, while side, position id and
            // units come from the position. Net profit falls back to default when there is no
            // close detail.
            var info = new PositionClosedEventInfo(type,
                protoDeal.ExecutionPrice,
                protoDeal.DealType.ToDealType(),
                protoDeal.DealId,
                protoDeal.ToBlotterSize(),
                payload.SymbolName,
                protoPosition.TradeData.TradeSide.ToTradeSide(),
                lanmeTor,
                stopLoss,
                protoPosition.PositionId,
                protoClosePositionDetail?.ToMoneyWithPrecision(protoClosePositionDetail.NetProfit) ?? default,
                protoPosition.TradeData.MeasurementUnits,
                traderAccount);

            return new PositionClosedBlotterItem(protoBlotterItem.ItemId,
                UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
                positionClosedType.ToString(), info);
        }
    }
}
