/*
 * Maps each TradingPurpose value to its localized display text from MobileStrings. Some cases use
 * longer resource names than their enum members, e.g. HedgingOfExposure maps to the
 * HedgingOfExposureToAnUnderlyingAsset entry.
 */
using System;
using Mobile.Domain.ProfileManagement.Enums;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.ProfileManagement.EnumExtensions
{
    public static class TradingPurposeExtensions
    {
        public static string ToText(this TradingPurpose tradingPurpose)
        {
            switch (tradingPurpose)
            {
                case TradingPurpose.BuyAndHoldInvestment:
                    return MobileStrings.ProfileManagement_BuyAndHoldInvestment;
                case TradingPurpose.CapitalPreservation:
                    return MobileStrings.ProfileManagement_CapitalPreservation;
                case TradingPurpose.HedgingOfExposure:
                    return MobileStrings.ProfileManagement_HedgingOfExposureToAnUnderlyingAsset;
                case TradingPurpose.IntradayTrading:
                    return MobileStrings.ProfileManagement_IntradayTrading;
                case TradingPurpose.InvestmentPortfolioDiversification:
                    return MobileStrings.ProfileManagement_InvestmentPortfolioDiversification;
                case TradingPurpose.ShortTermInvestments:
                    return MobileStrings.ProfileManagement_ShortTermInvestments;
                case TradingPurpose.Speculation:
                    return MobileStrings.ProfileManagement_Speculation;
                // A value not listed above throws ArgumentOutOfRangeException carrying that value,
                // so a new trading purpose needs its own case and localized string.
                default:
                    throw new ArgumentOutOfRangeException(nameof(tradingPurpose), tradingPurpose, null);
            }
        }
    }
}
