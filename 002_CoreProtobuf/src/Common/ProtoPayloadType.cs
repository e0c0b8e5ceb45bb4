using ProtoBuf;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// Payload types shared by every connection: the envelope itself, the generic error and the
    /// heartbeat, plus the trading requests a web plugin may send, which keep the numbers of their
    /// ProtoCSPayloadType counterparts. Values 5 and 50 to 52 are not used by any other payload enum.
    /// </summary>
    [ProtoContract()]
    public enum ProtoPayloadType
    {
        ProtoMessage = 5,
        ErrorRes = 50,
        EvtHeartbeat = 51,
        PingReq = 52,
        PayloadTypeNewOrderReq = 143,
        PayloadTypeCancelOrderReq = 144,
        PayloadTypeAmendOrderReq = 145,
        PayloadTypeClosePositionReq = 146,
        PayloadTypeAmendPositionStopLossLanmeTorReq = 147,
        PayloadTypeSymbolByIdReq = 163,
        PayloadTypeReadyAccountReq = 175,
        PayloadTypeReadyGroupReq = 176,
        PayloadTypeReadyTradeListReq = 178,
        PayloadTypeLightDealListReq = 477,
        PayloadTypeSubscribeSpotQuotesReq = 601,
        PayloadTypeUnsubscribeSpotQuotesReq = 608,
        PayloadTypeLightSymbolListReq = 841,
        PayloadTypeGetDynamicLeverageByIdReq = 858,
    }
}
