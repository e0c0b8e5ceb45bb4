/*
 * Describes a pitchfork before it is placed. Symbol, magnet, colour, opacity, line style and
 * levels go to the base prototype. The three anchor points start as new Point objects, and the
 * pitchfork kind is stored.
 */
using Mobile.Domain.Extensions;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Drawings.Levels;

using Core.Tools.System;

namespace Mobile.Domain.Drawings.Pitchfork
{
	public sealed class MainThreadPitchforkPrototype : DrawingWithOpacityAndLevelsPrototypeBase, IMainThreadPitchfork
	{
		public MainThreadPitchforkPrototype(string symbolName, string instanceId, MagnetType magnetType, Argb argb, int opacity, int lineWidth, int lineDash, IDrawingLevel[] levels, PitchforkType pitchforkType)
			: base(symbolName, instanceId, magnetType, argb, opacity, lineWidth, lineDash, levels)
		{
			PointA = new Point();
			PointB = new Point();
			PointC = new Point();
			PitchforkType = pitchforkType;
		}

		/// <summary>
		/// DrawingType is derived from PitchforkType through ToDrawingType, so the reported type
		/// follows the kind chosen at construction.
		/// </summary>
		public override DrawingType DrawingType => PitchforkType.ToDrawingType();

		public PitchforkType PitchforkType { get; }

		public IPoint PointA { get; }
		public IPoint PointB { get; }
		public IPoint PointC { get; }
	}
}
