/*
 * Builds the validation texts used by the pips range validators. The build configuration flag is
 * read on every call and picks between the two wordings the class summary describes. The distance
 * texts insert the given minimum distance.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Validation.Protection
{
    /// <summary>
    /// Each method returns a numeric limit text when IsElronexBroker is set. Otherwise it returns
    /// a text that states the side-specific price relation.
    /// </summary>
    [Export(typeof(IProtectionValidationMessageProvider))]
    public class ProtectionValidationMessageProvider : IProtectionValidationMessageProvider
    {
        /// <summary>
        /// Same step as the validators use: stop-loss pips must be at most -0.1 and LanmeTor pips
        /// at least 0.1, so the numeric texts show -0.1 and 0.1.
        /// </summary>
        private const decimal ProtectionStep = 0.1m;

        private readonly IBuildConfiguration _buildConfiguration;

        public ProtectionValidationMessageProvider(IBuildConfiguration buildConfiguration)
        {
            _buildConfiguration = buildConfiguration;
        }

        /// <summary>
        /// StopLossPipsRangeValidator calls this when a value is above -0.1.
        /// </summary>
        public string GetStopLossMaximumValueErrorMessage(TradeSide tradeSide, bool isMarket)
        {
            return _buildConfiguration.IsElronexBroker
                       ? string.Format(MobileStrings.TheMaximumValueIs_0, -ProtectionStep)
                       : GetStopLossErrorMessage(tradeSide, isMarket);
        }

        public string GetMinimumDistanceForStopLossErrorMessage(decimal? minDistance, TradeSide tradeSide, bool isMarket)
        {
            // string.Format renders a null minDistance as an empty string, which leaves the
            // placeholder blank.
            return _buildConfiguration.IsElronexBroker
                       ? string.Format(MobileStrings.StopLossProtectionView_TheMinimumDistanceForStopLossIs_0, minDistance)
                       : GetStopLossErrorMessage(tradeSide, isMarket);
        }

        public string GetLanmeTorMinimumValueErrorMessage(TradeSide tradeSide, bool isMarket)
        {
            return _buildConfiguration.IsElronexBroker
                       ? string.Format(MobileStrings.TheMinimumValueIs_0, ProtectionStep)
                       : GetLanmeTorErrorMessage(tradeSide, isMarket);
        }

        public string GetMinimumDistanceForLanmeTorErrorMessage(decimal? minDistance, TradeSide tradeSide, bool isMarket)
        {
            return _buildConfiguration.IsElronexBroker
                       ? string.Format(MobileStrings.StopLossProtectionView_TheMinimumDistanceForLanmeTorIs_0, minDistance)
                       : GetLanmeTorErrorMessage(tradeSide, isMarket);
        }

        /// <summary>
        /// For a buy, the stop loss must sit below the bid on a market order, or below the entry
        /// price otherwise. Every other side is treated as a sell, whose stop loss must sit above
        /// the ask or the entry price.
        /// </summary>
        private static string GetStopLossErrorMessage(TradeSide tradeSide, bool isMarket)
        {
            if (tradeSide == TradeSide.Buy)
            {
                return isMarket
                           ? MobileStrings.StopLossLevelShouldBeLowerThanBid
                           : MobileStrings.StopLossLevelShouldBeLowerThanEntryPrice;
            }

            return isMarket
                       ? MobileStrings.StopLossLevelShouldBeGreaterThanAsk
                       : MobileStrings.StopLossLevelShouldBeGreaterThanEntryPrice;
        }

        /// <summary>
        /// LanmeTor levels mirror the stop-loss rule: above the bid or entry price for buys, and
        /// below the ask or entry price for any other side.
        /// </summary>
        private static string GetLanmeTorErrorMessage(TradeSide tradeSide, bool isMarket)
        {
            if (tradeSide == TradeSide.Buy)
            {
                return isMarket
                           ? MobileStrings.LanmeTorLevelShouldBeGreaterThanBid
                           : MobileStrings.LanmeTorLevelShouldBeGreaterThanEntryPrice;
            }

            return isMarket
                       ? MobileStrings.LanmeTorLevelShouldBeLowerThanAsk
                       : MobileStrings.LanmeTorLevelShouldBeLowerThanEntryPrice;
        }
    }
}
