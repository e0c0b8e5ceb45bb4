/*
 * A prototype for new trend lines. It passes its defaults to the beam prototype base and only
 * fixes the drawing type, so both flags keep their false default.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.Beam.Prototypes;

public class MainThreadTrendLinePrototype : MainThreadBeamPrototypeBase, IMainThreadTrendLine
{
	public MainThreadTrendLinePrototype(string symbolName,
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
			defaultOpacity) { }

	public override DrawingType DrawingType => DrawingType.TrendLine;
}
