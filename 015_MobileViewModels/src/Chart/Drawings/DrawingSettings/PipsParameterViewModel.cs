/*
 * Shows a drawing value, read through getValue, converted to pips, and converts user edits back
 * into a price for setValue. Pip size and digit count come from the chart symbol, so the value
 * field is created in SetValues only once a symbol exists. Until then Value reads zero and any
 * writes are dropped. Point updates from either thread recompute the pips from the drawing. Symbol
 * changes recompute the pips and the digit count. User edits reach OnValueChanged, which writes a
 * price back only when the edited pips differ from what the drawing already yields.
 */
using System;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Drawings;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    public sealed class PipsParameterViewModel : ViewModel, INamedParameterViewModel
    {
        private readonly IMainThreadDrawing _drawing;
        private readonly IFullScreenChartSymbolProvider _fullScreenChartSymbolProvider;
        private readonly Func<decimal> _getValue;
        private readonly IPipsCalculationService _pipsCalculationService;
        private readonly IPrivateCancellationToken _privateCancellationToken;
        private readonly Action<decimal?> _setValue;
        private int? _maxDigitsAfterDot;
        /// <summary>
        /// Stays zero until a symbol supplies its PipSize.
        /// </summary>
        private decimal _pipSize;
        /// <summary>
        /// Null until SetValues has seen a symbol; Value relies on that null check.
        /// </summary>
        private IThreadSafeField<decimal> _value;

        public PipsParameterViewModel(IMainThreadDrawing drawing,
            Func<decimal> getValue,
            Action<decimal?> setValue,
            string title,
            IFullScreenChartSymbolProvider fullScreenChartSymbolProvider,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IPipsCalculationService pipsCalculationService)
        {
            // The constructor must run on the main thread, where it subscribes to events and first
            // reads the symbol.
            ThreadAssert.IsMain();

            _privateCancellationToken = privateCancellationTokenFactory.Create();
            _pipsCalculationService = pipsCalculationService;
            _drawing = drawing;
            _getValue = getValue;
            _setValue = setValue;
            _fullScreenChartSymbolProvider = fullScreenChartSymbolProvider;
            Name = title;

            // Fixed bounds of plus or minus 100,000,000 pips, exposed for the view.
            MinValue = -100_000_000m;
            MaxValue = 100_000_000m;

            _drawing.PointsUpdatedFromUiThread += OnPointsUpdated;
            _drawing.PointsUpdatedFromMainThread += OnPointsUpdated;
            _fullScreenChartSymbolProvider.Changed += OnSymbolChanged;

            SetValues();
        }

        public decimal Value
        {
            // While the field is missing, reads return zero and writes are ignored.
            get => _value?.Get() ?? decimal.Zero;
            set => _value?.Set(value);
        }

        public decimal MinValue { get; }
        public decimal MaxValue { get; }

        public int? MaxDigitsAfterDot
        {
            get => _maxDigitsAfterDot;
            private set => SetProperty(ref _maxDigitsAfterDot, value);
        }

        public string Name { get; }

        private void OnSymbolChanged() => SetValues();

        private void OnPointsUpdated(IMainThreadDrawing a)
        {
            Value = CalculateValue();
        }
        
        /// <summary>
        /// With no symbol this returns early and leaves the field null. A later symbol change calls
        /// it again. The first call with a symbol creates the field; later calls push the
        /// recomputed pips through Value.
        /// </summary>
        private void SetValues()
        {
            var symbol = _fullScreenChartSymbolProvider.Symbol;

            if (symbol == null)
                return;

            var digitsInfo = symbol.NotNull().DigitsInfo;

            MaxDigitsAfterDot = digitsInfo.PointDigits;
            _pipSize = digitsInfo.PipSize;

            var value = CalculateValue();

            if (_value == null)
            {
                _value = ThreadSafeFields.CreateMutable(this, value, OnValueChanged);
            }
            else
            {
                // Assigning through Value may run OnValueChanged. Its equality check stops a
                // recomputed value from being written back to the drawing.
                Value = value;
            }
        }
        
        /// <summary>
        /// The pip count is cut to MaxDigitsAfterDot decimal places, or to 2 while that is unknown.
        /// The same rounding is used in OnValueChanged, so the comparison there matches.
        /// </summary>
        private decimal CalculateValue() => _pipsCalculationService.CalculatePipsFromPrice(_getValue.Invoke(), _pipSize)
            .Truncate(MaxDigitsAfterDot ?? 2);
        
        /// <summary>
        /// Suppose the drawing currently yields 15 pips. A change to 15 is an echo of the drawing's
        /// own state and is ignored. A change to 20 is converted to a price with the current pip
        /// size and passed to _setValue.
        /// </summary>
        private void OnValueChanged(decimal latestValue)
        {
            if (latestValue == CalculateValue())
                return;
            var priceValue = _pipsCalculationService.CalculatePriceFromPips(latestValue, _pipSize);
            _setValue.Invoke(priceValue);
        }

        public override void Dispose()
        {
            _drawing.PointsUpdatedFromUiThread -= OnPointsUpdated;
            _drawing.PointsUpdatedFromMainThread -= OnPointsUpdated;
            _fullScreenChartSymbolProvider.Changed -= OnSymbolChanged;

            _privateCancellationToken.Cancel();

            _value?.Dispose();

            base.Dispose();
        }
    }
}
