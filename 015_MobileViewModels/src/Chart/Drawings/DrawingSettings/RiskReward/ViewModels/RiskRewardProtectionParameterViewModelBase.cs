using System;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Protection;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Services.Vibration;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels
{
    /// <summary>
    /// A row editing the stop loss (risk) or take profit (reward) side of a risk/reward drawing. For a
    /// buy the reward point is the top one and the risk point the bottom one; a sell swaps them. An
    /// edit that would put the point on the wrong side of the entry is moved one pip beyond the entry
    /// and the user is told; an edit that the row's validator refuses shows its error and is not applied.
    /// </summary>
    public abstract class RiskRewardProtectionParameterViewModelBase : ViewModelWithValidation, IValueStepSizeParameterViewModel
    {
        private readonly IAbstractValidator _validator;
        private readonly IAlertMessageService _alertMessageService;
        private readonly IThreadSafeContext<ChartOption> _chartOptionContext;
        private readonly IFullScreenChartSymbolProvider _fullScreenChartSymbolProvider;
        private readonly IThreadSafeField<decimal> _value;
        private readonly IVibrationService _vibrationService;
        private bool _isRefreshing;
        private int? _maxDigitsAfterDot;
        private decimal _stepSize;

        protected RiskRewardProtectionParameterViewModelBase(IMainThreadRiskRewardDrawing drawing,
            ProtectionType protectionType,
            string title,
            IFullScreenChartSymbolProvider fullScreenChartSymbolProvider,
            IPipsCalculationService pipsCalculationService,
            IThreadSafeContext<ChartOption> chartOptionContext,
            IAlertMessageService alertMessageService,
            IVibrationService vibrationService,
            IAbstractValidator validator,
            IValidationAdapterFactory validationAdapterFactory)
            : base(validator, validationAdapterFactory)
        {
            _validator = validator;
            Drawing = drawing;
            ProtectionType = protectionType;
            Name = title;
            PipsCalculationService = pipsCalculationService;
            _fullScreenChartSymbolProvider = fullScreenChartSymbolProvider;
            _chartOptionContext = chartOptionContext;
            _alertMessageService = alertMessageService;
            _vibrationService = vibrationService;
            _value = ThreadSafeFields.CreateMutable(this, 0m, OnValueChanged);

            Drawing.PointsUpdatedFromMainThread += OnDrawingChanged;
            Drawing.PointsUpdatedFromUiThread += OnDrawingChanged;
            Drawing.OrderDirectionChanged += OnDrawingChanged;
            _fullScreenChartSymbolProvider.Changed += OnSymbolChanged;
            OnSymbolChanged();
        }

        public string Name { get; }

        public decimal Value
        {
            get => _value.Get();
            set => _value.Set(value);
        }

        public decimal StepSize
        {
            get => _stepSize;
            private set => SetProperty(ref _stepSize, value);
        }

        /// <summary>
        /// Two digits are used until a symbol is known.
        /// </summary>
        public int MaxDigitsAfterDot
        {
            get => _maxDigitsAfterDot.GetValueOrDefault(2);
            private set => SetProperty(ref _maxDigitsAfterDot, value);
        }

        protected IMainThreadRiskRewardDrawing Drawing { get; }

        protected ProtectionType ProtectionType { get; }

        protected IPipsCalculationService PipsCalculationService { get; }

        protected decimal PipSize { get; private set; } = 0.01m;

        protected int PriceDigits { get; private set; } = 2;

        /// <summary>
        /// True when the edited point lies above the entry.
        /// </summary>
        protected bool IsUpperPoint => (ProtectionType == ProtectionType.Reward) == (Drawing.OrderDirection == TradeSide.Buy);

        protected IPoint ProtectionPoint => IsUpperPoint ? Drawing.TopLeftPoint : Drawing.BottomLeftPoint;

        protected decimal EntryPrice => Drawing.MiddleLeftPoint.Price.GetValueOrDefault().ToDecimal();

        protected decimal ProtectionPrice => ProtectionPoint.Price.GetValueOrDefault().ToDecimal();

        /// <summary>
        /// The row's value for the drawing's current points.
        /// </summary>
        protected abstract decimal ReadValue();

        /// <summary>
        /// The protection point's price for a value of this row.
        /// </summary>
        protected abstract decimal ToProtectionPrice(decimal value);

        /// <summary>
        /// The step and the digits of this row for the symbol's pip size and price digits.
        /// </summary>
        protected abstract (decimal StepSize, int Digits) GetStepAndDigits();

        private void OnSymbolChanged()
        {
            var symbol = _fullScreenChartSymbolProvider.Symbol;
            if (symbol != null)
            {
                PipSize = symbol.DigitsInfo.PipSize;
                PriceDigits = symbol.DigitsInfo.Digits;
            }

            var (stepSize, digits) = GetStepAndDigits();
            StepSize = stepSize;
            MaxDigitsAfterDot = digits;
            Refresh();
        }

        private void OnDrawingChanged(IMainThreadDrawing _) => Refresh();

        private void Refresh()
        {
            try
            {
                _isRefreshing = true;
                Value = Math.Round(ReadValue(), MaxDigitsAfterDot);
            }
            finally
            {
                _isRefreshing = false;
            }
        }

        private void OnValueChanged(decimal value)
        {
            if (_isRefreshing || _validator.GetErrors(this).Count > 0)
            {
                return;
            }

            var price = ToProtectionPrice(value);
            var onePip = PipsCalculationService.CalculatePriceFromPips(1, PipSize);
            var limit = IsUpperPoint ? EntryPrice + onePip : EntryPrice - onePip;
            var isAdjusted = IsUpperPoint ? price < limit : price > limit;
            if (isAdjusted)
            {
                price = limit;
            }

            var distance = PipsCalculationService.CalculateAbsoluteDistanceInPips(EntryPrice, price, PipSize);
            var lastDistance = PipsCalculationService.CalculateAbsoluteDistanceInPips(EntryPrice, ProtectionPrice, PipSize);
            ProtectionPoint.Price = price.ToDouble();
            SaveDistancesAndAmount(distance, lastDistance);
            Drawing.RaisePointsUpdatedFromMainThread();

            if (isAdjusted)
            {
                Refresh();
                _alertMessageService.ShowAlert(MobileStrings.AdjustedToClosestValidValue,
                    Drawing.OrderDirection == TradeSide.Buy ? AlertMessageIcon.Buy : AlertMessageIcon.Sell);
                if (_chartOptionContext.MainThreadValue.HasBitFlag(ChartOption.ExperimentalMobileVibrationEnabled))
                {
                    _vibrationService.ShortestVibrate();
                }
            }
        }

        /// <summary>
        /// As a drag of the line or a new entry price does: the drawing keeps its lines' distances from the entry in pips
        /// and their ratio (unless it is fixed); the size stays, so when this row's line is the one its mode sizes from,
        /// the amount follows the line's distance.
        /// </summary>
        private void SaveDistancesAndAmount(decimal distance, decimal lastDistance)
        {
            var otherPoint = IsUpperPoint ? Drawing.BottomLeftPoint : Drawing.TopLeftPoint;
            var otherDistance = PipsCalculationService.CalculateAbsoluteDistanceInPips(EntryPrice, otherPoint.Price.GetValueOrDefault().ToDecimal(), PipSize);
            var (riskPips, rewardPips) = ProtectionType == ProtectionType.Risk ? (distance, otherDistance) : (otherDistance, distance);
            Drawing.RiskDistance = riskPips;
            Drawing.RewardDistance = rewardPips;
            if (!Drawing.IsFixedRatio)
            {
                Drawing.RatioValue = Math.Round(rewardPips / (riskPips == 0 ? 1 : riskPips), 2);
            }

            if (Drawing.CalculationMode == (ProtectionType == ProtectionType.Risk ? RiskRewardCalculationMode.Risk : RiskRewardCalculationMode.Reward))
            {
                Drawing.ProfitValue = Math.Round(Drawing.ProfitValue * distance / (lastDistance == 0 ? 1 : lastDistance), 2);
            }
        }

        public override void Dispose()
        {
            Drawing.PointsUpdatedFromMainThread -= OnDrawingChanged;
            Drawing.PointsUpdatedFromUiThread -= OnDrawingChanged;
            Drawing.OrderDirectionChanged -= OnDrawingChanged;
            _fullScreenChartSymbolProvider.Changed -= OnSymbolChanged;
            _value.Dispose();
            base.Dispose();
        }
    }
}
