/*
 * Marks the selection case that carries no shape at all.
 */
namespace Mobile.Domain.Drawings.Selection
{
    public sealed record Nothing : SelectedShape;
}
