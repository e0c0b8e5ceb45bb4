/*
 * Exposes one level of a drawing, its display flag and its percentage, as bindable properties that
 * stay in sync with the level in both directions. Each thread-safe field starts from the level's
 * current value and writes every change back to the level. The level's LevelUpdated event pushes
 * changes in the other direction. Dispose unsubscribes from the event before it disposes the
 * fields and the command.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Drawings.Levels;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    public class LevelDrawingParameterViewModel : ViewModel, IParameterViewModel
    {
        private readonly IDrawingLevel _drawingLevel;
        private readonly IThreadSafeField<bool> _isDisplayed;
        private readonly IThreadSafeField<double> _percentage;

        public LevelDrawingParameterViewModel(IDrawingLevel drawingLevel)
        {
            _drawingLevel = drawingLevel;

            // The setter callback writes straight through to the domain level, so binding changes
            // reach the drawing without any extra call.
            _isDisplayed = ThreadSafeFields.CreateMutable(this,
                drawingLevel.IsDisplayed,
                i => drawingLevel.IsDisplayed = i);

            _percentage = ThreadSafeFields.CreateMutable(this,
                drawingLevel.Percentage,
                p => drawingLevel.Percentage = p);

            // The toggle goes through the IsDisplayed property rather than the field, so the
            // write-back to the level runs as well.
            ToggleIsDisplayedCommand = new MobileRelayCommand(() => IsDisplayed = !IsDisplayed);

            _drawingLevel.LevelUpdated += OnLevelUpdated;
        }

        public IMobileCommand ToggleIsDisplayedCommand { get; }

        public bool IsDisplayed
        {
            get => _isDisplayed.Get();
            set => _isDisplayed.Set(value);
        }

        public double Percentage
        {
            get => _percentage.Get();
            // Negative input is clamped to zero: -5 is stored as 0, and 12.5 stays 12.5. Values
            // that arrive from LevelUpdated pass through this clamp too.
            set => _percentage.Set(CutOff(value));
        }

        /// <summary>
        /// The update goes through the property setters, so incoming values are stored in the
        /// fields, written back to the level, and clamped like user input.
        /// </summary>
        private void OnLevelUpdated(IDrawingLevel updatedLevel)
        {
            IsDisplayed = updatedLevel.IsDisplayed;
            Percentage = updatedLevel.Percentage;
        }

        private static double CutOff(double value) => value < 0 ? 0 : value;

        public override void Dispose()
        {
            // Unsubscribing first stops a late LevelUpdated from writing into fields that are
            // about to be disposed.
            _drawingLevel.LevelUpdated -= OnLevelUpdated;

            _percentage.Dispose();
            _isDisplayed.Dispose();
            ToggleIsDisplayedCommand.Dispose();

            base.Dispose();
        }
    }
}
