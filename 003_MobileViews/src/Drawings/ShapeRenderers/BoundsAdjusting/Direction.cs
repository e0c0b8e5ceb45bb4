namespace Mobile.Views.Drawings.ShapeRenderers.BoundsAdjusting;

/// <summary>
/// The way a closed path is walked when the corners of the canvas are added between two points on
/// its edges. Up walks no corner: the two points are joined straight.
/// </summary>
public enum Direction
{
	Clockwise,
	CounterClockwise,
	Up
}
