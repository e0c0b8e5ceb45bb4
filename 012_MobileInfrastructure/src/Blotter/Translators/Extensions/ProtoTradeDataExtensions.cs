/*
 * Builds a blotter size from trade data: spread-betting trades are sized by stake, others by
 * volume and measurement units, each amount converted from cents.
 */
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Translators.Extensions;

public static class ProtoTradeDataExtensions
{
    public static IBlotterSize ToBlotterSize(this ProtoTradeData protoTradeData)
    {
        return protoTradeData.SpreadBetting
            ? new SpreadBettingBlotterSize(protoTradeData.Stake.ToMoneyFromCents())
            : new ContractForDifferenceBlotterSize(protoTradeData.Volume.ToMoneyFromCents(), protoTradeData.MeasurementUnits);
    }
}
