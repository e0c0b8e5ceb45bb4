/*
 * Adds a checked state to the base sheet entry. It is read through a getter on every access, and
 * the entry raises a property change for ParameterChecked whenever the base reports that settings
 * changed, so the toggle follows the drawing.
 */
using System;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters
{
    /// <summary>
    /// An on/off entry of the drawing parameters sheet (bold, italic): ParameterChecked is the drawing's value.
    /// </summary>
    public sealed class DrawingParametersSheetToggleParameterViewModel : DrawingParametersSheetParameterViewModel, IDrawingParametersSheetToggleParameterViewModel
    {
        private readonly Func<bool> _isChecked;

        public DrawingParametersSheetToggleParameterViewModel(IMobileRelayCommandFactory mobileRelayCommandFactory,
            Func<IParameterViewModel[]> createParameters, SheetDrawingParameterIcon icon, IMainThreadDrawing drawing, Func<bool> isChecked,
            bool isGroupStarter = false)
            : base(mobileRelayCommandFactory, createParameters, icon, drawing, isGroupStarter)
        {
            _isChecked = isChecked;
        }

        /// <summary>
        /// Not stored; every read calls the getter, so it cannot drift from the drawing's value.
        /// </summary>
        public bool ParameterChecked => _isChecked();

        /// <summary>
        /// Only a notification; views pick up the new state by reading ParameterChecked again.
        /// </summary>
        protected override void OnSettingsChanged() => RaisePropertyChanged(nameof(ParameterChecked));
    }
}
