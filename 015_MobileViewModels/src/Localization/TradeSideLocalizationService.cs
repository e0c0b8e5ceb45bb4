using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
namespace Mobile.ViewModels.Localization;

[Export(typeof(ITradeSideLocalizationService))]
public class TradeSideLocalizationService : ITradeSideLocalizationService
{
    /// <summary>
    /// The explicit interface member forwards to the static method, so code without an instance
    /// shares the same mapping.
    /// </summary>
    string ITradeSideLocalizationService.ToLocalizedString(TradeSide tradeSide)
    {
        return ToLocalizedString(tradeSide);
    }

    /// <summary>
    /// Returns localized string for trade side in upper case.
    /// </summary>
    /// <param name="tradeSide">Trade side.</param>
    /// <returns>Localized string for trade side in upper case.</returns>
    public string ToLocalizedStringUpper(TradeSide tradeSide)
    {
        // ToUpper uses the current culture, so casing follows the device language.
        return ToLocalizedString(tradeSide).ToUpper();
    }

    /// <summary>
    /// Returns localized string for trade side.
    /// </summary>
    /// <param name="tradeSide">Trade side.</param>
    /// <returns>Localized string for trade side.</returns>
    public static string ToLocalizedString(TradeSide tradeSide)
    {
        switch (tradeSide)
        {
            case TradeSide.Buy:
                return MobileStrings.Buy;
            case TradeSide.Sell:
                return MobileStrings.Sell;
            default:
                // Any value other than Buy or Sell throws instead of returning an empty label.
                // This includes an integer cast to TradeSide.
                throw new ArgumentOutOfRangeException(nameof(tradeSide), tradeSide, $"Unexpected TradeSide: {tradeSide}");
        }
    }
}
