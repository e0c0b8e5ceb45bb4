using System;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    /// <summary>
    /// An on/off row of a drawing's settings: Value is read from the drawing, a change is written back,
    /// and a settings change of the drawing made elsewhere is shown again.
    /// </summary>
    public sealed class SwitchBooleanParameterViewModel : ViewModel, INamedParameterViewModel
    {
        private readonly IMainThreadDrawing _drawing;
        private readonly Func<bool> _getValue;
        private readonly Action<bool> _setValue;
        private readonly IThreadSafeField<bool> _value;

        public SwitchBooleanParameterViewModel(string title, IMainThreadDrawing drawing, Func<bool> getValue, Action<bool> setValue)
        {
            Name = title;
            _drawing = drawing;
            _getValue = getValue;
            _setValue = setValue;
            _value = ThreadSafeFields.CreateMutable(this, getValue(), OnValueChanged);
            _drawing.SettingsChanged += OnSettingsChanged;
        }

        public string Name { get; }

        public bool Value
        {
            get => _value.Get();
            set => _value.Set(value);
        }

        private void OnValueChanged(bool value)
        {
            if (_getValue() != value)
            {
                _setValue(value);
            }
        }

        private void OnSettingsChanged(IMainThreadDrawing _) => Value = _getValue();

        public override void Dispose()
        {
            _drawing.SettingsChanged -= OnSettingsChanged;
            _value.Dispose();
            base.Dispose();
        }
    }
}
