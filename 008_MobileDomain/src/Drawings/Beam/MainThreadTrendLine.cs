/*
 * A trend-line drawing backed by its JSON, with all beam behaviour inherited from
 * MainThreadBeamBase.
 */
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Domain.Drawings.Beam;

public class MainThreadTrendLine : MainThreadBeamBase<TrendLineDrawingJson>, IMainThreadTrendLine
{
	public MainThreadTrendLine(TrendLineDrawingJson drawingJson, string? originalDrawingId)
		: base(drawingJson, originalDrawingId) { }
}
