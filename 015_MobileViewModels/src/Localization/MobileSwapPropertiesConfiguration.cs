/*
 * Supplies swap titles and unit strings. Every property except PointsString is read from the
 * broker-specific strings provider on each access, while PointsString is the fixed localized
 * Points string.
 */
using Mobile.LocalizedStrings;
namespace Mobile.ViewModels.Localization;

[Export(typeof(ISwapPropertiesConfiguration))]
public class MobileSwapPropertiesConfiguration : ISwapPropertiesConfiguration
{
    private readonly IBrokerSpecificStringsProvider _brokerSpecificStringsProvider;
    public MobileSwapPropertiesConfiguration(IBrokerSpecificStringsProvider brokerSpecificStringsProvider)
    {
        _brokerSpecificStringsProvider = brokerSpecificStringsProvider;
    }
    public string SwapLongTitle => _brokerSpecificStringsProvider.SwapLong;

    public string SwapShortTitle => _brokerSpecificStringsProvider.SwapShort;

    public string ThreeDaysSwapsTitle => _brokerSpecificStringsProvider.ThreeDaysSwaps;

    public string PipsString => _brokerSpecificStringsProvider.PipsAsObjective;
    public string PointsString => MobileStrings.Points;
}
