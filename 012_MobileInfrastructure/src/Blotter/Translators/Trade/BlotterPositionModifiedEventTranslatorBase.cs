/*
 * Translates position-modification execution events into PositionModifiedBlotterItem.
 * TranslateAsync reads the position and keeps stop loss and lanmeTor only when the proto marks
 * them as set. It looks up the trader account by the event's trader login. It then wraps size,
 * symbol, side and position id in PositionModifiedEventInfo. Subclasses only choose which proto
 * item type is handled.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Blotter.Events.Trade;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Blotter.Translators.Extensions;
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.Blotter.Translators.Trade;

public abstract class BlotterPositionModifiedEventTranslatorBase : BlotterPayloadTranslatorBase<ProtoCSBlotterExecutionEvent>
{
    /// <summary>
    /// Used only for the trader account lookup.
    /// </summary>
    private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;

    protected BlotterPositionModifiedEventTranslatorBase(ILoginableLinkedAccountRepository cloudCredentialsRepository)
    {
        _loginableLinkedAccountRepository = cloudCredentialsRepository;
    }

    protected override async Task<IBlotterItem> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoCSBlotterExecutionEvent payload,
        IPublicCancellationToken cancellationToken)
    {
        var payloadPosition = payload.Position;
        // The ShouldSerialize check gates each value, so an unset field becomes null rather than a
        // default number.
        var stopLoss = payloadPosition.ShouldSerializeStopLoss().ThenNullable(payloadPosition.StopLoss);
        var lanmeTor = payloadPosition.ShouldSerializeLanmeTor().ThenNullable(payloadPosition.LanmeTor);

        var traderAccount = await _loginableLinkedAccountRepository.GetTraderAccountAsync(payload.TraderLogin, cancellationToken);

        var positionId = payloadPosition.PositionId;
        var itemType = protoBlotterItem.ItemType;

        // ToPositionModifiedType turns the proto item type into the kind of modification. This is
        // how the subclasses' events stay distinct while sharing one domain item type.
        var modifiedInfo = new PositionModifiedEventInfo(
            itemType.ToPositionModifiedType(),
            payloadPosition.TradeData.ToBlotterSize(),
            payload.SymbolName,
            payloadPosition.TradeData.TradeSide.ToTradeSide(),
            lanmeTor,
            stopLoss,
            positionId,
            traderAccount);

        return new PositionModifiedBlotterItem(
            protoBlotterItem.ItemId,
            UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
            itemType.ToString(),
            modifiedInfo);
    }

}
