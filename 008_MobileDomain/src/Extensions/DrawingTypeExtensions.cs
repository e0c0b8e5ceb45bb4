/*
 * Maps chart drawing types to the kinds used for UI-thread drawing.
 */
using System;
using Mobile.Domain.Drawings;

namespace Mobile.Domain.Extensions
{
	public static class DrawingTypeExtensions
	{
		/// <summary>
		/// Several types share one target: TrendLine and RayLine both become Beam, and the Andrews,
		/// Schiff and modified Schiff pitchforks all become Pitchfork. EquidistantChannel becomes
		/// EquidistantPriceChannel, and any unlisted type throws ArgumentOutOfRangeException.
		/// </summary>
		public static UIThreadDrawingType ToUITreadDrawingType(this DrawingType drawingType) =>
			drawingType switch
			{
				DrawingType.Rectangle => UIThreadDrawingType.Rectangle,
				DrawingType.Text => UIThreadDrawingType.Text,
				DrawingType.Ellipse => UIThreadDrawingType.Ellipse,
				DrawingType.TrendLine or DrawingType.RayLine => UIThreadDrawingType.Beam,
				DrawingType.ArrowLine => UIThreadDrawingType.ArrowLine,
				DrawingType.FibonacciRetracement => UIThreadDrawingType.FibonacciRetracement,
				DrawingType.FibonacciExpansion => UIThreadDrawingType.FibonacciExpansion,
				DrawingType.HorizontalLine => UIThreadDrawingType.HorizontalLine,
				DrawingType.VerticalLine => UIThreadDrawingType.VerticalLine,
				DrawingType.EquidistantChannel => UIThreadDrawingType.EquidistantPriceChannel,
				DrawingType.Triangle => UIThreadDrawingType.Triangle,
				DrawingType.AndrewsPitchfork  or DrawingType.SchiffPitchfork or DrawingType.ModifiedSchiffPitchfork => UIThreadDrawingType.Pitchfork,
				DrawingType.FibonacciArc => UIThreadDrawingType.FibonacciArc,
				DrawingType.FibonacciFan => UIThreadDrawingType.FibonacciFan,
				DrawingType.FibonacciTimezones => UIThreadDrawingType.FibonacciTimezones,
				DrawingType.RiskReward => UIThreadDrawingType.RiskReward,
				_ => throw new ArgumentOutOfRangeException(nameof(drawingType), drawingType, null),
			};
	}
}
