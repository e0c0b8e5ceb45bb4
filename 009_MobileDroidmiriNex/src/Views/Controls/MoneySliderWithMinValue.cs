/*
 * Maps a decimal Value in the range [MinValue, MaxValue] onto SeekBar progress from 0 to 5000.
 * Setting the value, either bound or the currency digits moves the thumb. A user drag turns
 * progress back into a decimal, rounded to the currency digits, and raises ValueChanged. The thumb
 * position of the last value set from code is stored, so dragging back to that spot restores that
 * exact value rather than a rounded one.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Exceptions;
using Core.Tools.Extensions;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.MoneySliderWithMinValue")]
    public class MoneySliderWithMinValue : SeekBar
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MoneySliderWithMinValue));

        protected MoneySliderWithMinValue(IntPtr intPtr, JniHandleOwnership jniHandleOwnership) : base(intPtr, jniHandleOwnership)
        {
        }

        public MoneySliderWithMinValue(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public decimal Value
        {
            get => _value;
            set
            {
                if (_value == value)
                {
                    return;
                }

                // Saved as the exact value whose thumb position OnProgressChanged recognises.
                _initialValue = value;
                _value = value;
                TrySetProgress();
            }
        }

        public decimal? MinValue
        {
            get => _minValue;
            set
            {
                if (_minValue == value)
                {
                    return;
                }

                _minValue = value;
                UpdateNativeMaxValueIfNeeded();
                TrySetProgress();
            }
        }

        public decimal? MaxValue
        {
            get => _maxValue;
            set
            {
                if (_maxValue == value)
                {
                    return;
                }

                _maxValue = value;
                UpdateNativeMaxValueIfNeeded();
                TrySetProgress();
            }
        }

        /// <summary>
        /// Sets the decimal places used to round values produced by dragging.
        /// </summary>
        public void SetCurrencyDigits(int value)
        {
            _currencyDigits = value;
            UpdateNativeMaxValueIfNeeded();
            TrySetProgress();
        }

        /// <summary>
        /// Max only ever becomes 5000; assigning it only when it differs skips redundant native
        /// calls.
        /// </summary>
        private void UpdateNativeMaxValueIfNeeded()
        {
            if (Max != MaxSliderValue)
            {
                Max = MaxSliderValue;
            }
        }

        public event EventHandler? ValueChanged;

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            ProgressChanged += OnProgressChanged;
        }

        protected override void OnDetachedFromWindow()
        {
            ProgressChanged -= OnProgressChanged;
            base.OnDetachedFromWindow();
        }

        private void OnProgressChanged(object? b, ProgressChangedEventArgs progressChangedEventArgs)
        {
            var maxSliderValue = MaxSliderValue;

            // Progress set from code and ranges with a missing bound leave _value unchanged and
            // raise no event.
            if (!progressChangedEventArgs.FromUser || MaxValue == null || MinValue == null)
            {
                return;
            }

            // Landing on the stored position gives back the exact value set from code, without
            // rounding error.
            if (Progress == _initialSliderPosition)
            {
                _value = _initialValue;
            }
            else
            {
                // Example: min 10, max 110, progress 2500 gives 2500 * (100 / 5000) + 10 = 60,
                // rounded to _currencyDigits.
                _value = Math.Round(Progress * ((MaxValue - MinValue).NotNull() / maxSliderValue).NotNull() + MinValue.Value,
                    _currencyDigits);
            }

            ValueChanged.Raise(this);
        }

        private void TrySetProgress()
        {
            const int maxSliderValue = MaxSliderValue;
            // A comparison with a null bound is false, so only a real inverted range is logged and
            // ignored.
            if (MinValue > MaxValue)
            {
                _logger.Info($"Min value: {MinValue}, Max value: {MaxValue}");
                _logger.Error("Can't update max because max < min.");
                return;
            }

            if (MaxValue == null || MinValue == null)
            {
                return;
            }

            // A zero value, a zero maximum or an empty range puts the thumb at the start. This also
            // keeps the divisions below away from a zero range.
            if (_value == 0 || MaxValue == 0 || MaxValue == MinValue)
            {
                Progress = 0;
                return;
            }

            var newSliderPosition = (int)((_initialValue - MinValue) * maxSliderValue / (MaxValue - MinValue)).NotNull();
            // The stored position is updated when it differs; Progress always follows Value.
            if (_initialSliderPosition != newSliderPosition)
            {
                _initialSliderPosition = newSliderPosition;
            }

            // Uses _value rather than _initialValue, so a change of range after a drag keeps the
            // thumb on the dragged value.
            Progress = (int)(((_value - MinValue) * maxSliderValue / (MaxValue - MinValue)).NotNull());
        }

        /// <summary>
        /// The slider's resolution: the range is split into 5000 steps.
        /// </summary>
        private const int MaxSliderValue = 5000;

        /// <summary>
        /// Stays 0 until SetCurrencyDigits is called, so dragged values round to whole units.
        /// </summary>
        private int _currencyDigits;
        private decimal? _maxValue;
        private decimal? _minValue;
        private decimal _value;

        private decimal _initialValue;
        private int _initialSliderPosition;
    }
}
