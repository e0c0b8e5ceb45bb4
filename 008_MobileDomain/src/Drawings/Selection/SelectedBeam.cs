/*
 * Wraps a BeamSelectedShape as one case of SelectedShape.
 */
namespace Mobile.Domain.Drawings.Selection
{
    public sealed record SelectedBeam(BeamSelectedShape Value) : SelectedShape;
}
