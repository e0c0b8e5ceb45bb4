/*
 * A ray drawing backed by its JSON, with all beam behaviour inherited from MainThreadBeamBase.
 */
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Domain.Drawings.Beam;

public class MainThreadRay : MainThreadBeamBase<RayLineDrawingJson>, IMainThreadRay
{
	public MainThreadRay(RayLineDrawingJson drawingJson, string? originalDrawingId)
		: base(drawingJson, originalDrawingId) { }
}
