/*
 * Edits one price of a drawing and validates the edit. The stored value is the drawing's price,
 * read through getValue and rounded with the current symbol's digits info; until a symbol is known
 * a default is used. Point updates and symbol changes only refresh the stored value. A user edit
 * that differs from the rounded drawing price is stored, validated against MinValue and MaxValue,
 * and, if valid, passed to setValue on the main thread. That write uses a dispatcher call carrying
 * a token that Dispose cancels. A null setValue makes the row read-only.
 */
using System;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Drawings;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    public class PriceParameterViewModel : ViewModelWithValidation, INamedParameterViewModel
    {
        private readonly IMainThreadDrawing _drawing;
        private readonly IFullScreenChartSymbolProvider _fullScreenChartSymbolProvider;
        private readonly Func<double?> _getValue;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly IPrivateCancellationToken _privateCancellationToken;
        private readonly Action<double> _setValue;
        private readonly IThreadSafeField<decimal?> _valueField;

        /// <summary>
        /// Fallback digits info, used for rounding before any symbol has been seen.
        /// </summary>
        private static readonly DigitsInfo _defaultDigitsInfo = new(2, 0);

        private DigitsInfo _digitsInfo;
        private int? _maxDigitsAfterDot;
        /// <summary>
        /// Step starts at 0.01 and is replaced by the symbol's MinimumChange in SetValues.
        /// </summary>
        private decimal _stepSize = 0.01m;


        public PriceParameterViewModel(string title,
            IMainThreadDrawing drawing,
            Func<double?> getValue,
            Action<double> setValue,
            IAbstractValidator modelValidator,
            IFullScreenChartSymbolProvider fullScreenChartSymbolProvider,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IMainThreadDispatcher mainThreadDispatcher,
            IValidationAdapterFactory validationAdapterFactory)
            : base(modelValidator, validationAdapterFactory, ValidationMode.OnPropertyChanged)
        {
            _privateCancellationToken = privateCancellationTokenFactory.Create();
            _fullScreenChartSymbolProvider = fullScreenChartSymbolProvider;
            _mainThreadDispatcher = mainThreadDispatcher;
            _drawing = drawing;
            _getValue = getValue;
            _setValue = setValue;
            _digitsInfo = _defaultDigitsInfo;
            // With no setter the row is reported as not editable; SetValueInMainThread also
            // null-checks the setter.
            Editable = _setValue != null;
            Name = title;

            // The field is created first with the fallback rounding, so it exists before SetValues
            // stores into it.
            _valueField = ThreadSafeFields.CreateMutable<decimal?>(this, CalculateValue(_digitsInfo));

            // The validator checks Value against this inclusive range of 0 to 99,999,999.
            MinValue = 0;
            MaxValue = 99_999_999;

            _drawing.PointsUpdatedFromUiThread += OnPointsChanged;
            _drawing.PointsUpdatedFromMainThread += OnPointsChanged;
            _fullScreenChartSymbolProvider.Changed += OnSymbolChanged;

            SetValues();
        }

        public decimal MinValue { get; }
        public decimal MaxValue { get; }

        public bool Editable { get; }

        public int? MaxDigitsAfterDot
        {
            get => _maxDigitsAfterDot;
            private set => SetProperty(ref _maxDigitsAfterDot, value);
        }

        public decimal Value
        {
            // A null rounded price, for example when getValue returns null, reads as 0.
            get => _valueField.Get() ?? default;
            set
            {
                // A value equal to the drawing's current rounded price is only stored, so echoes from
                // the binding do not trigger a redundant write back to the drawing.
                if (value == CalculateValue(_digitsInfo))
                {
                    SetValueInternal(value);
                    return;
                }

                SetValueFromUser(value);
            }
        }

        public decimal StepSize
        {
            get => _stepSize;
            protected set => SetProperty(ref _stepSize, value);
        }

        public string Name { get; }

        private void OnSymbolChanged() => SetValues();

        /// <summary>
        /// Point changes from either thread only refresh the stored value; nothing is written back
        /// to the drawing.
        /// </summary>
        private void OnPointsChanged(IMainThreadDrawing a)
        {
            SetValueInternal(CalculateValue(_digitsInfo));
        }

        /// <summary>
        /// With no symbol the fallback rounding and step stay in place. The digits info is replaced
        /// before the value is recomputed, so the new rounding applies to it.
        /// </summary>
        private void SetValues()
        {
            var symbol = _fullScreenChartSymbolProvider.Symbol;

            if (symbol == null)
                return;

            _digitsInfo = symbol.DigitsInfo;

            MaxDigitsAfterDot = _digitsInfo.Digits;

            SetValueInternal(CalculateValue(_digitsInfo));
            
            StepSize = _digitsInfo.MinimumChange;
        }

        /// <summary>
        /// A null price from getValue stays null through the conversion and is passed to RoundPrice
        /// as null.
        /// </summary>
        private decimal? CalculateValue(DigitsInfo digitsInfo) => digitsInfo.RoundPrice(_getValue.Invoke()?.ToDecimal());

        private void SetValueInternal(decimal? value)
        {
            // The property name is passed explicitly, so the change is announced as Value and
            // validation runs for that property.
            _valueField.Set(value, nameof(Value));
        }

        /// <summary>
        /// The value is stored first so that validation runs on it; only a valid, non-null value
        /// reaches the drawing. The validation that the change posts runs later, so the errors are
        /// refreshed here before HasErrors is read.
        /// </summary>
        private void SetValueFromUser(decimal? value)
        {
            ThreadAssert.IsUI();

            SetValueInternal(value);
            RefreshErrors();

            if (!HasErrors && value != null)
            {
                SetValueInMainThread(value.Value);
            }
        }

        /// <summary>
        /// The write is queued on the main thread without awaiting it and is converted to double.
        /// It carries the token that Dispose cancels.
        /// </summary>
        private void SetValueInMainThread(decimal value)
        {
            _mainThreadDispatcher.ExecuteAsync(() => _setValue?.Invoke(value.ToDouble()),
                "PriceParameterViewModel.SetValueInMainThread",
                cancellationToken: _privateCancellationToken.PublicToken);
        }
        
        /// <summary>
        /// Unsubscribing and cancelling happen before the field is disposed, so no refresh or
        /// queued write targets a disposed view model.
        /// </summary>
        public override void Dispose()
        {
            _drawing.PointsUpdatedFromUiThread -= OnPointsChanged;
            _drawing.PointsUpdatedFromMainThread -= OnPointsChanged;
            _fullScreenChartSymbolProvider.Changed -= OnSymbolChanged;

            _privateCancellationToken.Cancel();

            _valueField.Dispose();

            base.Dispose();
        }
    }
}
