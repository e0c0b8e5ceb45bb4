/*
 * Binds one colour of a drawing to an editable Argb value. The getter and setter delegates reach
 * the drawing's colour, and a thread-safe field holds the value the view shows. The drawing's
 * SettingsChanged event copies the colour back in when it is changed elsewhere. Dispose must run
 * so the drawing no longer calls into this row.
 */
using System;
using Core.Tools.System;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    /// <summary>
    /// A plain colour row of a drawing (no palette): Argb is read from the drawing, written back on
    /// change and refreshed when the drawing's settings change elsewhere.
    /// </summary>
    public sealed class DrawingColorParameterViewModel : ViewModel, INamedParameterViewModel
    {
        private readonly IMainThreadDrawing _drawing;
        private readonly Func<Argb> _getValue;
        private readonly Action<Argb> _setValue;
        private readonly IThreadSafeField<Argb> _argb;

        public DrawingColorParameterViewModel(Func<Argb> getValue, Action<Argb> setValue, string title, IMainThreadDrawing drawing)
        {
            _getValue = getValue;
            _setValue = setValue;
            _drawing = drawing;
            Name = title;
            // The field starts from the drawing's current colour, and later edits reach
            // OnValueChanged.
            _argb = ThreadSafeFields.CreateMutable(this, getValue(), OnValueChanged);
            _drawing.SettingsChanged += OnSettingsChanged;
        }

        public string Name { get; }

        public Argb Argb
        {
            get => _argb.Get();
            set => _argb.Set(value);
        }

        private void OnValueChanged(Argb value)
        {
            // The write is skipped when the drawing already holds the value, as it does right
            // after OnSettingsChanged copied it in, so a refresh is not written back as an edit.
            if (_getValue() != value)
            {
                _setValue(value);
            }
        }

        private void OnSettingsChanged(IMainThreadDrawing _) => Argb = _getValue();

        public override void Dispose()
        {
            _drawing.SettingsChanged -= OnSettingsChanged;
            _argb.Dispose();
            base.Dispose();
        }
    }
}
