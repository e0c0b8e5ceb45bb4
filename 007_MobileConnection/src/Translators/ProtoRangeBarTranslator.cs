/*
 * Converts a server range bar into a TrendBar, turning each raw price into a double rounded to the
 * given digits and the open time from Unix milliseconds.
 */
using System;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Tools.Time;
using Mobile.Domain.TrendBars;

namespace Mobile.Connection.Translators
{
	[Export(typeof(IProtoRangeBarTranslator))]
	public class ProtoRangeBarTranslator : IProtoRangeBarTranslator
	{
		public TrendBar Translate(Core.Protobuf.Server.Common.ProtoRangebar protoRangebar, int digits)
		{
			// Without a serialized close, the open price is used, so the bar closes where it
			// opened.
			var closePriceToUse = protoRangebar.ShouldSerializeClose()
				? protoRangebar.Close
				: protoRangebar.OpenPrice;

			var barTime = UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoRangebar.OpenTime);

			var openPrice = Math.Round(protoRangebar.OpenPrice.ToDoubleFromServerQuote(), digits);
			var high = Math.Round(protoRangebar.High.ToDoubleFromServerQuote(), digits);
			var low = Math.Round(protoRangebar.Low.ToDoubleFromServerQuote(), digits);
			var closePrice = Math.Round(closePriceToUse.ToDoubleFromServerQuote(), digits);
			// Range bars carry no volume here; each gets a fixed volume of 1.
			var volume = 1;

			return TrendBarFactory.Create(barTime, openPrice, high, low, closePrice, volume);
		}
	}
}
