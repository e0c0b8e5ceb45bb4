using System;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    /// <summary>
    /// A numeric row of a drawing: the value is read from the drawing, a valid change is written back,
    /// and a settings change of the drawing made elsewhere is shown again.
    /// </summary>
    public sealed class DrawingNumberParameterViewModel<T> : NumberParameterViewModel<T>, INamedParameterViewModel where T : struct
    {
        private readonly IMainThreadDrawing _drawing;
        private readonly Func<T> _getValue;

        public DrawingNumberParameterViewModel(
            MobileValidatorBase<INumberParameterViewModel<T>> modelValidator,
            IValidationAdapterFactory validationAdapterFactory,
            string title,
            IMainThreadDrawing drawing,
            Func<T> getValue,
            Action<T> setValue,
            T stepSize,
            T? minValue = null,
            T? maxValue = null)
            : base(modelValidator, validationAdapterFactory, getValue(), title, setValue, stepSize, minValue, maxValue)
        {
            _drawing = drawing;
            _getValue = getValue;
            _drawing.SettingsChanged += OnSettingsChanged;
        }

        private void OnSettingsChanged(IMainThreadDrawing _) => Value = _getValue();

        public override void Dispose()
        {
            _drawing.SettingsChanged -= OnSettingsChanged;
            base.Dispose();
        }
    }
}
