/*
 * Drawing placement modes; Begin is another name for DefaultPlacement, value 0.
 */
namespace Mobile.Domain.Drawings.PlacementMode;

public enum DrawingPlacementMode
{
    DefaultPlacement = 0,
    ManualPlacement = 1,
    AutoPlace = 2,
    Begin = DefaultPlacement
}
