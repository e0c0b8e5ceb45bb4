/*
 * Edits a risk/reward drawing's order size in the unit the symbol is shown in, while the drawing
 * stores the size as volume. Three paths meet in _value. A symbol change loads new constraints and
 * converts the stored volume again. A drawing size change turns volume into Value. Every Value
 * change is snapped to the step and clamped before it is multiplied back into volume and written
 * to the drawing.
 */
using System;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Sizes;
using Mobile.Domain.Trade.Calculations;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels
{
    /// <summary>
    /// The order size of a risk/reward drawing in the symbol's size kind (units, lots or stake); the
    /// drawing keeps it as a volume (lots times the lot size). Edits are kept within the symbol's size
    /// constraints and snapped to whole steps before they are written to the drawing, which raises its
    /// size change.
    /// </summary>
    public sealed class RiskRewardSizeParameterViewModel : ViewModel, IRiskRewardSizeParameterViewModel
    {
        private readonly IMainThreadRiskRewardDrawing _drawing;
        private readonly ISymbolContext _symbolContext;
        private readonly IUISizeKindProvider _uiSizeKindProvider;
        /// <summary>
        /// Its change callback is OnValueChanged, so every set goes through validation, including
        /// sets made from drawing events.
        /// </summary>
        private readonly IThreadSafeField<decimal> _value;
        /// <summary>
        /// Stays null until a non-null symbol arrives. Until then StepSize, MinValue and MaxValue
        /// fall back to 1, 0 and decimal.MaxValue.
        /// </summary>
        private ISizeConstraints _sizeConstraints;
        private int _maxDigitsAfterDot;

        public RiskRewardSizeParameterViewModel(IMainThreadRiskRewardDrawing drawing,
            ITradingAccountInfoRepository tradingAccountInfoRepository,
            IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
            IRiskRewardValueCalculationService riskRewardValueCalculationService,
            IDepositDeferExchangerWrapperFactory depositDeferExchangerWrapperFactory,
            IDepositAssetProvider depositAssetProvider,
            IQuickTradeService quickTradeService,
            ISymbolContext symbolContext,
            IUISizeKindProvider uiSizeKindProvider,
            IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
            IProfitCalculationService profitCalculationService)
        {
            _drawing = drawing;
            _symbolContext = symbolContext;
            _uiSizeKindProvider = uiSizeKindProvider;
            Name = brokerSpecificStringsProvider.Quantity;
            // Starts from the raw drawing volume. The OnSymbolChanged call below divides it by
            // VolumePerUnit once a symbol is known.
            _value = ThreadSafeFields.CreateMutable(this, drawing.Size, OnValueChanged);

            _drawing.SizeChanged += OnSizeChanged;
            _symbolContext.ValueChanged += OnSymbolChanged;
            OnSymbolChanged();
        }

        public string Name { get; }

        public decimal Value
        {
            get => _value.Get();
            set => _value.Set(value);
        }

        public decimal StepSize => _sizeConstraints?.Step ?? decimal.One;

        public decimal MinValue => _sizeConstraints?.Min ?? decimal.Zero;

        public decimal MaxValue => _sizeConstraints?.Max ?? decimal.MaxValue;

        public int MaxDigitsAfterDot
        {
            get => _maxDigitsAfterDot;
            private set => SetProperty(ref _maxDigitsAfterDot, value);
        }

        private void OnSymbolChanged()
        {
            var symbol = _symbolContext.Value;
            if (symbol == null)
            {
                return;
            }

            // Any size kind other than units or lots falls through to the stake constraints.
            _sizeConstraints = _uiSizeKindProvider.GetSizeKind(symbol) switch
            {
                UISizeKind.Units => symbol.UnitsConstraints,
                UISizeKind.Lot => symbol.LotsConstraints,
                _ => symbol.StakeConstraints
            };

            // The digits of the step, e.g. 0.01 gives 2.
            MaxDigitsAfterDot = StepSize.GetFractionalPartLength();
            // These three properties are computed from _sizeConstraints, so bindings learn of the
            // change only through these explicit notifications.
            RaisePropertyChanged(nameof(StepSize));
            RaisePropertyChanged(nameof(MinValue));
            RaisePropertyChanged(nameof(MaxValue));
            // VolumePerUnit can change with the symbol, so the drawing's volume is converted
            // again.
            OnSizeChanged(_drawing);
        }

        /// <summary>
        /// Only the lot kind scales the value; units, stake and a missing symbol use 1. Example:
        /// with a lot size of 100000, a drawing size of 250000 shows as 2.5.
        /// </summary>
        private decimal VolumePerUnit => _symbolContext.Value is { } symbol && _uiSizeKindProvider.GetSizeKind(symbol) == UISizeKind.Lot
            ? symbol.LotSize
            : decimal.One;

        private void OnSizeChanged(IMainThreadRiskRewardDrawing _) => Value = _drawing.Size / VolumePerUnit;

        private void OnValueChanged(decimal value)
        {
            // A zero step is replaced by 1 so that the division below cannot fail.
            var step = StepSize == decimal.Zero ? decimal.One : StepSize;
            // Example: step 0.01, min 0.01, max 100 and an input of 0.237. The quotient 23.7
            // rounds to 24, which gives 0.24. Math.Round on decimal rounds halves to even.
            var valid = Math.Clamp(Math.Round(value / step) * step, MinValue, MaxValue);
            if (valid != value)
            {
                // Setting the corrected value re-enters this method, where it passes and is
                // written. A value that is not snapped and clamped never reaches the drawing from
                // here.
                Value = valid;
                return;
            }

            // Converts back to volume. For example, 0.24 lots at a lot size of 100000 writes
            // 24000.
            _drawing.Size = valid * VolumePerUnit;
        }

        public override void Dispose()
        {
            _drawing.SizeChanged -= OnSizeChanged;
            _symbolContext.ValueChanged -= OnSymbolChanged;
            _value.Dispose();
            base.Dispose();
        }
    }
}
