/*
 * Holds a thread-safe decimal clamped to fixed bounds. Out-of-range assignments are stored as the
 * nearest bound, and Reset moves the value to the maximum. The constructor stores the initial
 * value as given, without clamping.
 */
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Controls.Slider
{
    public class SliderViewModel : ViewModel, ISliderViewModel
    {
        private readonly IThreadSafeField<decimal> _valueField;

        public SliderViewModel(decimal value, decimal minValue, decimal maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;

            _valueField = ThreadSafeFields.CreateMutable(this, value);
        }

        public decimal MinValue { get; }

        public decimal MaxValue { get; }

        public void Reset()
        {
            Value = MaxValue;
        }

        public decimal Value
        {
            get => _valueField.Get();
            set
            {
                var limitedValue = LimitToMinMax(value);

                _valueField.Set(limitedValue);

                // For example, with bounds 0 to 100, setting 120 stores 100. The extra
                // notification tells a bound view, which still shows 120, to read the clamped
                // value back.
                if (limitedValue != value)
                {
                    RaisePropertyChanged();
                }
            }
        }

        private decimal LimitToMinMax(decimal value)
        {
            // Values below the minimum become MinValue, values above the maximum become MaxValue,
            // and any other value is returned as is.
            return value < MinValue ? MinValue : value > MaxValue ? MaxValue : value;
        }

        public override void Dispose()
        {
            _valueField.Dispose();

            base.Dispose();
        }
    }
}
