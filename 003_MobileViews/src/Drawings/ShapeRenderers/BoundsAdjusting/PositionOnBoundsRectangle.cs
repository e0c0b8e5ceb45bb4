namespace Mobile.Views.Drawings.ShapeRenderers.BoundsAdjusting;

/// <summary>
/// Where a point lies on the outline of a rectangle: one of its corners, one of its edges, or off
/// the outline.
/// </summary>
public enum PositionOnBoundsRectangle
{
	Outside,
	TopLeftCorner,
	TopRightCorner,
	BottomRightCorner,
	BottomLeftCorner,
	TopEdge,
	RightEdge,
	BottomEdge,
	LeftEdge
}
