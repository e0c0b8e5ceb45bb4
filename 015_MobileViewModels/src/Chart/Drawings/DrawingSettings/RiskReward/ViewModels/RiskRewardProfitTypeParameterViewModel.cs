/*
 * Lets the user pick whether a risk/reward drawing states profit as a cash amount or as a percent
 * of equity or balance. The base class handles the choices and selection through ReadValue and
 * WriteValue. A subscription to the drawing's ProfitTypeChanged keeps the selection current when
 * the type changes elsewhere, and Dispose removes it.
 */
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels
{
    /// <summary>
    /// Whether the drawing's profit value is an amount of money or a percentage of equity or balance.
    /// </summary>
    public sealed class RiskRewardProfitTypeParameterViewModel : RiskRewardChoiceParameterViewModelBase<RiskRewardProfitType>
    {
        /// <summary>
        /// The choices appear in this order: cash, equity, balance. The equity and balance labels
        /// are formatted with a percent sign.
        /// </summary>
        public RiskRewardProfitTypeParameterViewModel(IMainThreadRiskRewardDrawing drawing, IMobileRelayCommandFactory mobileRelayCommandFactory)
            : base(drawing, MobileStrings.Type, mobileRelayCommandFactory,
                (RiskRewardProfitType.Cash, MobileStrings.Amount),
                (RiskRewardProfitType.Equity, string.Format(MobileStrings.EquityShortColon_0, "%")),
                (RiskRewardProfitType.Balance, string.Format(MobileStrings.BalanceShortColon_0, "%")))
        {
            // Without this handler, a change made outside this row would leave a stale selection.
            // The handler also ties this object to the drawing until Dispose removes it.
            Drawing.ProfitTypeChanged += OnProfitTypeChanged;
        }

        protected override RiskRewardProfitType ReadValue() => Drawing.ProfitType;

        // The drawing raises ProfitTypeChanged itself.
        protected override void WriteValue(RiskRewardProfitType value) => Drawing.ProfitType = value;

        private void OnProfitTypeChanged(IMainThreadRiskRewardDrawing drawing) => OnDrawingChanged(drawing);

        public override void Dispose()
        {
            Drawing.ProfitTypeChanged -= OnProfitTypeChanged;
            base.Dispose();
        }
    }
}
