/*
 * Makes a choice row over a risk/reward drawing's order direction, offering buy and sell and
 * reading and writing the drawing's property directly.
 */
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels
{
    /// <summary>
    /// Buy or sell for a risk/reward drawing.
    /// </summary>
    public sealed class RiskRewardOrderDirectionParameterViewModel : RiskRewardChoiceParameterViewModelBase<TradeSide>
    {
        /// <summary>
        /// Each option pairs a trade side with its localized title; these two are the row's only
        /// options.
        /// </summary>
        public RiskRewardOrderDirectionParameterViewModel(IMainThreadRiskRewardDrawing drawing, IMobileRelayCommandFactory mobileRelayCommandFactory)
            : base(drawing, MobileStrings.Direction, mobileRelayCommandFactory,
                (TradeSide.Buy, MobileStrings.Buy), (TradeSide.Sell, MobileStrings.Sell))
        {
        }

        /// <summary>
        /// Read from the drawing each time it is asked; this class stores no value of its own.
        /// </summary>
        protected override TradeSide ReadValue() => Drawing.OrderDirection;

        // The drawing raises its settings and direction events itself.
        protected override void WriteValue(TradeSide value) => Drawing.OrderDirection = value;
    }
}
