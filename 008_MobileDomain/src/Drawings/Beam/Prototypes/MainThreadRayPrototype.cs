/*
 * A prototype for new rays. Unlike the arrow-line and trend-line prototypes, it switches on both
 * ShowAngle and ExtendToInfinity, so a ray starts extended and shows its angle.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.Beam.Prototypes;

public class MainThreadRayPrototype : MainThreadBeamPrototypeBase, IMainThreadRay
{
	public MainThreadRayPrototype(string symbolName,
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
		ShowAngle = true;
		ExtendToInfinity = true;
	}

   public override DrawingType DrawingType => DrawingType.RayLine;
}
