/*
 * Lists how a plotted series is drawn, with Line as value 0.
 */
namespace Mobile.Domain.Chart
{
	public enum PlotType
	{
		Line,
		Histogram,
		Points,
		DiscontinuousLine
	}
}
