/*
 * Shows how far a risk/reward protection point lies from the entry, in pips, and turns an edited
 * pip count back into a price on the same side of the entry. The base class runs the edit cycle
 * and calls the three overrides. ReadValue fills the field, ToProtectionPrice places the edited
 * value as a price, and GetStepAndDigits sets the step and the precision.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Protection;
using Mobile.Domain.Trade.Calculations;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Services.Vibration;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels
{
    /// <summary>
    /// The distance in pips between the entry and the stop loss or take profit point of a risk/reward
    /// drawing, with one decimal.
    /// </summary>
    public sealed class RiskRewardPipsParameterViewModel : RiskRewardProtectionParameterViewModelBase
    {
        /// <summary>
        /// The base receives EmptyValidator.Instance as its validator rather than a validator
        /// written for pip values.
        /// </summary>
        public RiskRewardPipsParameterViewModel(IMainThreadRiskRewardDrawing drawing, ProtectionType protectionType, string title,
            IFullScreenChartSymbolProvider fullScreenChartSymbolProvider, IPipsCalculationService pipsCalculationService,
            IRiskRewardValueCalculationService riskRewardValueCalculationService, ITradingAccountInfoRepository tradingAccountInfoRepository,
            IDepositDeferExchangerWrapperFactory depositDeferExchangerWrapperFactory, IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
            IUISizeKindProvider uiSizeKindProvider, IDepositAssetProvider depositAssetProvider,
            IRiskRewardGetStepsForValidSizeService riskRewardGetStepsForValidSizeService, IProfitCalculationService profitCalculationService,
            IMobileRelayCommandFactory mobileRelayCommandFactory, IThreadSafeContext<ChartOption> chartOptionContext,
            IAlertMessageService alertMessageService, IVibrationService vibrationService,
            IValidationAdapterFactory validationAdapterFactory)
            : base(drawing, protectionType, title, fullScreenChartSymbolProvider, pipsCalculationService, chartOptionContext, alertMessageService, vibrationService, EmptyValidator.Instance, validationAdapterFactory)
        {
        }

        /// <summary>
        /// The service computes an absolute distance, so the value does not say which side of the
        /// entry the point is on; ToProtectionPrice takes that from IsUpperPoint.
        /// </summary>
        protected override decimal ReadValue()
            => PipsCalculationService.CalculateAbsoluteDistanceInPips(EntryPrice, ProtectionPrice, PipSize);

        protected override decimal ToProtectionPrice(decimal value)
        {
            // Example: suppose the service maps 15 pips at a pip size of 0.0001 to 0.0015. With an
            // entry of 1.2000, an upper point becomes 1.2015 and a lower point becomes 1.1985.
            var distance = PipsCalculationService.CalculatePriceFromPips(value, PipSize);
            return IsUpperPoint ? EntryPrice + distance : EntryPrice - distance;
        }

        protected override (decimal StepSize, int Digits) GetStepAndDigits() => (0.1m, 1);
    }
}
