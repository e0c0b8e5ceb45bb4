/*
 * Builds a domain stop-loss and LanmeTor change record from its proto form. The creation timestamp
 * is read as Unix milliseconds, and both price levels are turned into quotes against the given
 * symbol.
 */
using System;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Protobuf.Server.Extensions;
using Core.Tools.Time;
using Mobile.Domain.Extensions;
using Mobile.Domain.NewPositions;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Trading;

[Export(typeof(IStopLossLanmeTorChangeRecordTranslator))]
public class StopLossLanmeTorChangeRecordTranslator : IStopLossLanmeTorChangeRecordTranslator
{
	public IStopLossLanmeTorChangeRecord ToDomain(ProtoStopLossLanmeTorChangeRecord protoObject, ISymbol symbol)
	{
		DateTime dateTime = UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoObject.CreateTimestamp);

		var result = new StopLossLanmeTorChangeRecord
		{
			DateTime = dateTime,
			NewStopLoss = protoObject.ShouldSerializeNewStopLoss() ? protoObject.NewStopLoss.ToQuote(symbol) : null,
			NewLanmeTor = protoObject.ShouldSerializeNewLanmeTor() ? protoObject.NewLanmeTor.ToQuote(symbol) : null,
			OrderId = protoObject.OrderId.ToLongIfSpecified(protoObject.ShouldSerializeOrderId()),
		};

		return result;
	}
}
