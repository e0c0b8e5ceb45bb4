/*
 * A choice row for the risk/reward calculation mode, with the options Risk, Reward and Size. It
 * reads and writes the drawing's CalculationMode through the shared choice base. Besides the
 * base's SettingsChanged subscription, it listens to CalculationModeChanged, so a mode set
 * elsewhere is shown as well.
 */
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels
{
    /// <summary>
    /// What the risk/reward drawing keeps fixed while its points move: the risk, the reward or the
    /// size.
    /// </summary>
    public sealed class RiskRewardCalculationModeParameterViewModel : RiskRewardChoiceParameterViewModelBase<RiskRewardCalculationMode>
    {
        public RiskRewardCalculationModeParameterViewModel(IMainThreadRiskRewardDrawing drawing, IMobileRelayCommandFactory mobileRelayCommandFactory)
            : base(drawing, MobileStrings.CalculationType, mobileRelayCommandFactory,
                (RiskRewardCalculationMode.Risk, MobileStrings.Risk),
                (RiskRewardCalculationMode.Reward, MobileStrings.Reward),
                (RiskRewardCalculationMode.Size, MobileStrings.Size))
        {
            // Subscribing after the base constructor is enough, because the base has already read
            // the initial mode.
            Drawing.CalculationModeChanged += OnCalculationModeChanged;
        }

        protected override RiskRewardCalculationMode ReadValue() => Drawing.CalculationMode;

        // The drawing raises CalculationModeChanged itself.
        protected override void WriteValue(RiskRewardCalculationMode value) => Drawing.CalculationMode = value;

        /// <summary>
        /// This routes to the base refresh, which rereads the mode; when the mode matches,
        /// OnValueChanged does not write it back.
        /// </summary>
        private void OnCalculationModeChanged(IMainThreadRiskRewardDrawing drawing) => OnDrawingChanged(drawing);

        public override void Dispose()
        {
            Drawing.CalculationModeChanged -= OnCalculationModeChanged;
            base.Dispose();
        }
    }
}
