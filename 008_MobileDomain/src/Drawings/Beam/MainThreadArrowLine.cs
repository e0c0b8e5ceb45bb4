/*
 * An arrow-line drawing backed by its JSON, with all beam behaviour inherited from
 * MainThreadBeamBase.
 */
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Domain.Drawings.Beam;

public class MainThreadArrowLine : MainThreadBeamBase<ArrowLineDrawingJson>, IMainThreadArrowLine
{
	public MainThreadArrowLine(ArrowLineDrawingJson drawingJson, string? originalDrawingId)
		: base(drawingJson, originalDrawingId) { }
}
