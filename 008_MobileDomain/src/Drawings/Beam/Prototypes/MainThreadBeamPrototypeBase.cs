/*
 * A base for beam prototypes, which expose the same beam members as live drawings but hold no
 * JSON. Their points are fresh Point objects, the two flags are plain properties that raise no
 * change, and Rotate does nothing.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.Beam.Prototypes;

public abstract class MainThreadBeamPrototypeBase : MainThreadDrawingWithLinesPrototypeBase, IMainThreadBeam
{
	protected MainThreadBeamPrototypeBase(string symbolName,
		string instanceId,
		MagnetType magnetType,
		Argb defaultArgb,
		int defaultLineWidth,
		int defaultLineDash,
		int defaultOpacity)
		: base(symbolName,
			instanceId,
			magnetType,
			defaultArgb,
			defaultLineWidth,
			defaultLineDash,
			defaultOpacity)
	{
		StartPoint = new Point();
		EndPoint = new Point();
	}

	public IPoint StartPoint { get; }

	public IPoint EndPoint { get; }

   public bool ExtendToInfinity { get; set; }

   public bool ShowAngle { get; set; }

	public void Rotate(RotationDirection rotationDirection)
	{
		// Do nothing
	}
}
