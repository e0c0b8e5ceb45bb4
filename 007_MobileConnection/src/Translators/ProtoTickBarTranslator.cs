/*
 * Converts a server tick bar into a TrendBar; prices arrive as a low value plus deltas for open,
 * high and close, and time as milliseconds after a given offset.
 */
using System;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.TrendBars;

namespace Mobile.Connection.Translators
{
	[Export(typeof(IProtoTickBarTranslator))]
	public sealed class ProtoTickBarTranslator : IProtoTickBarTranslator
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ProtoTickBarTranslator");

		/// <summary>
		/// The close is summed here, outside the try block, so an overflow in this addition is not
		/// logged by the handler below.
		/// </summary>
		public TrendBar Translate(ProtoTickbar protoTickbar, int digits, uint defaultVolume,
			DateTime timeOffset) =>
			Translate(protoTickbar, digits, defaultVolume, timeOffset,  checked(protoTickbar.Low + protoTickbar.DeltaClose));

		public TrendBar Translate(
			ProtoTickbar protoTickbar,
			int digits,
			uint defaultVolume,
			DateTime timeOffset,
			ulong closePrice)
		{
			try
			{
				// An unset volume falls back to the caller's default.
				var volume = protoTickbar.ShouldSerializeVolume()
					? protoTickbar.Volume
					: defaultVolume;
				var time = timeOffset.AddMilliseconds(protoTickbar.CreateTimestamp);

				// Example: Low 110000 and DeltaOpen 25 give a raw open of 110025 before conversion
				// and rounding; the checked sums throw rather than wrap.
				var low = Math.Round(protoTickbar.Low.ToDoubleFromServerQuote(), digits);
				var open = Math.Round(checked(protoTickbar.Low + protoTickbar.DeltaOpen).ToDoubleFromServerQuote(),
					digits);
				var high = Math.Round(checked(protoTickbar.Low + protoTickbar.DeltaHigh).ToDoubleFromServerQuote(),
					digits);
				var close = Math.Round(closePrice.ToDoubleFromServerQuote(), digits);
				return TrendBarFactory.Create(time, open, high, low, close, volume);
			}
			catch (OverflowException exception)
			{
				_logger.Info(
					exception,
					$"CTXM-11613 protoTickBar.Low:{protoTickbar.Low}, protoTickbar.DeltaOpen:{protoTickbar.DeltaOpen}, protoTickbar.DeltaHigh:{protoTickbar.DeltaHigh}, digits:{digits}, defaultVolume:{defaultVolume}, closePrice:{closePrice}, timeOffset:{timeOffset}");

				_logger.Error("CTXM-11613");
				throw;
			}
		}
	}
}
