/*
 * A prototype for new equidistant channels with no JSON behind it. It has fresh points, a zero
 * distance, both flags false as plain properties that raise nothing when set, and a Rotate that
 * does nothing.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.EquidistantChannel;

public sealed class MainThreadEquidistantPriceChannelPrototype : MainThreadDrawingWithLinesPrototypeBase, IMainThreadEquidistantPriceChannel
{
	public MainThreadEquidistantPriceChannelPrototype(string symbolName,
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
		Distance = 0;
	}

	public override DrawingType DrawingType => DrawingType.EquidistantChannel;

	public IPoint StartPoint { get; }

	public IPoint EndPoint { get; }

	public double Distance { get; set; }

   public bool ExtendToInfinity { get; set; }

   public bool ShowAngle { get; set; }

	public void Rotate(RotationDirection rotationDirection)
	{
       // Do nothing
   }
}
