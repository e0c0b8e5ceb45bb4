using Mobile.Domain.Context;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Drawings.RiskReward.Helpers;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels
{
    /// <summary>
    /// The order type of a risk/reward drawing. A chosen type that does not fit the entry against the
    /// symbol's current bid or ask is switched (for example a buy stop below the ask becomes a buy
    /// limit), as the drawing itself does when its entry moves.
    /// </summary>
    public sealed class RiskRewardOrderTypeParameterViewModel : RiskRewardChoiceParameterViewModelBase<RiskRewardOrderType>
    {
        private readonly ISymbolContext _symbolContext;

        public RiskRewardOrderTypeParameterViewModel(IMainThreadRiskRewardDrawing drawing, IMobileRelayCommandFactory mobileRelayCommandFactory, ISymbolContext symbolContext)
            : base(drawing, MobileStrings.Type, mobileRelayCommandFactory,
                (RiskRewardOrderType.Market, MobileStrings.Market),
                (RiskRewardOrderType.Limit, MobileStrings.Limit),
                (RiskRewardOrderType.Stop, MobileStrings.Stop),
                (RiskRewardOrderType.StopLimit, MobileStrings.StopLimit))
        {
            _symbolContext = symbolContext;
        }

        protected override RiskRewardOrderType ReadValue() => Drawing.OrderType;

        protected override void WriteValue(RiskRewardOrderType value)
        {
            var symbol = _symbolContext.Value;
            if (symbol != null && Drawing.MiddleLeftPoint.Price is { } entryPrice
                && MainThreadRiskRewardDrawingCalculationHelper.TryGetOrderTypeAccordingToDirection(value, Drawing.OrderDirection,
                    (decimal)entryPrice, symbol.Bid?.Value, symbol.Ask?.Value, out var corrected))
            {
                value = corrected;
            }

            // The drawing's OrderType setter raises nothing, so the change is announced here.
            Drawing.OrderType = value;
            Drawing.RaiseSettingsChanged();
        }
    }
}
