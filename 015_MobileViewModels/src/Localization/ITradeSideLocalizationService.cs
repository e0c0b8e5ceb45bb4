/*
 * Converts a TradeSide into localized text, either as is or in upper case.
 */
using System;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Localization
{
    public interface ITradeSideLocalizationService
    {
        String ToLocalizedString(TradeSide tradeSide);
        String ToLocalizedStringUpper(TradeSide tradeSide);
    }
}
