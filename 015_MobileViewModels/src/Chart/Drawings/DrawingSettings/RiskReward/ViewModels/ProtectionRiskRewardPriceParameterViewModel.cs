/*
 * Fills in the price variant of the risk/reward protection row. The base class handles the shared
 * editing, validation and stepping. This class only states how the edited number maps to a
 * protection price and how far one step moves it. Here the number is the stop-loss or take-profit
 * price itself.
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
    /// The price of the stop loss or take profit point of a risk/reward drawing, stepped by one pip.
    /// </summary>
    public sealed class ProtectionRiskRewardPriceParameterViewModel : RiskRewardProtectionParameterViewModelBase
    {
        public ProtectionRiskRewardPriceParameterViewModel(IMainThreadRiskRewardDrawing drawing, ProtectionType protectionType, string title,
            IFullScreenChartSymbolProvider fullScreenChartSymbolProvider, IPipsCalculationService pipsCalculationService,
            IRiskRewardValueCalculationService riskRewardValueCalculationService, ITradingAccountInfoRepository tradingAccountInfoRepository,
            IDepositDeferExchangerWrapperFactory depositDeferExchangerWrapperFactory, IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
            IUISizeKindProvider uiSizeKindProvider, IDepositAssetProvider depositAssetProvider,
            IRiskRewardGetStepsForValidSizeService riskRewardGetStepsForValidSizeService, IProfitCalculationService profitCalculationService,
            IMobileRelayCommandFactory mobileRelayCommandFactory, IThreadSafeContext<ChartOption> chartOptionContext,
            IAlertMessageService alertMessageService, IVibrationService vibrationService,
            IAbstractValidator validator, IValidationAdapterFactory validationAdapterFactory)
            : base(drawing, protectionType, title, fullScreenChartSymbolProvider, pipsCalculationService, chartOptionContext, alertMessageService, vibrationService, validator, validationAdapterFactory)
        {
        }

        /// <summary>
        /// The shown value is the protection price as the base class exposes it, with no conversion
        /// to pips or money.
        /// </summary>
        protected override decimal ReadValue() => ProtectionPrice;

        /// <summary>
        /// This is an identity mapping: an edited value is already a price, so the base can apply
        /// it as it is.
        /// </summary>
        protected override decimal ToProtectionPrice(decimal value) => value;

        /// <summary>
        /// One step is the price span that CalculatePriceFromPips gives for a single pip, shown
        /// with the symbol's price digits. If that span is 0.0001 with 5 digits, one step moves
        /// 1.12340 to 1.12350.
        /// </summary>
        protected override (decimal StepSize, int Digits) GetStepAndDigits()
            => (PipsCalculationService.CalculatePriceFromPips(1, PipSize), PriceDigits);
    }
}
