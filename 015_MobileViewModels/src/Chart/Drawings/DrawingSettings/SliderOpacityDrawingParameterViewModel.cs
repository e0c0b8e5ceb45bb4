/*
 * Connects an opacity slider to a drawing through a getter and a setter supplied by the caller.
 * Values set on the slider are clamped to bounds fixed at construction. A value is written through
 * only when it differs from what the getter returns, and the slider reads the value again whenever
 * the drawing reports a settings change. That comparison keeps a refresh from the drawing from
 * being written straight back to it.
 */
using System;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Drawings;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    /// <summary>
    /// Opacity slider of a drawing: bounds are fixed at creation, Value is read from the drawing,
    /// written back on change and refreshed when the drawing's settings change elsewhere.
    /// </summary>
    public sealed class SliderOpacityDrawingParameterViewModel : ViewModel, ISliderOpacityParameterViewModel
    {
        private readonly IMainThreadDrawing _drawing;
        private readonly Func<int> _getValue;
        private readonly Action<int> _setValue;
        private readonly IThreadSafeField<int> _value;

        public SliderOpacityDrawingParameterViewModel(int minValue, int maxValue, Func<int> getValue, Action<int> setValue, IMainThreadDrawing drawing)
        {
            MinValue = minValue;
            MaxValue = maxValue;
            _getValue = getValue;
            _setValue = setValue;
            _drawing = drawing;
            // The first value comes from the getter without clamping; only later sets pass through
            // Math.Clamp.
            _value = ThreadSafeFields.CreateMutable(this, getValue(), OnValueChanged);
            _drawing.SettingsChanged += OnSettingsChanged;
        }

        public string Name => MobileStrings.Opacity;

        public int MinValue { get; }

        public int MaxValue { get; }

        public int Value
        {
            get => _value.Get();
            // Example: with bounds of 0 to 100, setting 130 stores 100.
            set => _value.Set(Math.Clamp(value, MinValue, MaxValue));
        }

        private void OnValueChanged(int value)
        {
            // Skipping equal values means a value that just came from OnSettingsChanged is not
            // written to the drawing again.
            if (_getValue() != value)
            {
                _setValue(value);
            }
        }

        /// <summary>
        /// Any settings change triggers a new read, not only a change to opacity.
        /// </summary>
        private void OnSettingsChanged(IMainThreadDrawing _) => Value = _getValue();

        public override void Dispose()
        {
            _drawing.SettingsChanged -= OnSettingsChanged;
            _value.Dispose();
            base.Dispose();
        }
    }
}
