/*
 * Read-only titles for the swap fields, and the words used for pips and points.
 */
namespace Mobile.ViewModels.Localization;

public interface ISwapPropertiesConfiguration
{
    string SwapLongTitle { get; }
    string SwapShortTitle { get; }
    string ThreeDaysSwapsTitle { get; }
    string PipsString { get; }
    string PointsString { get; }
}
