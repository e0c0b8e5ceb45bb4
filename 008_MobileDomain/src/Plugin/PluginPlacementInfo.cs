/*
 * An immutable placement: where a plugin shows, its URL and screen fraction.
 */
namespace Mobile.Domain.Plugin;

public record PluginPlacementInfo(PluginPlacement Placement, string Url, float ScreenFraction)
{
}
