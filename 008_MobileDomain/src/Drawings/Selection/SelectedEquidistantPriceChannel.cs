/*
 * Wraps an EquidistantPriceChannelSelectedShape as a SelectedShape case.
 */
namespace Mobile.Domain.Drawings.Selection
{
    public sealed record SelectedEquidistantPriceChannel(EquidistantPriceChannelSelectedShape Value): SelectedShape;
}
