/*
 * Adds a colour value to the base sheet entry. The value is read through a getter on every access,
 * and the entry raises a property change for it whenever the base reports that settings changed,
 * so bound views re-read it.
 */
using System;
using Core.Tools.System;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters
{
    /// <summary>
    /// A colour entry of the drawing parameters sheet: its icon is tinted with the drawing's colour it edits.
    /// </summary>
    public sealed class DrawingParametersSheetColorParameterViewModel : DrawingParametersSheetParameterViewModel, IDrawingParametersSheetColorParameterViewModel
    {
        private readonly Func<Argb> _getArgb;

        public DrawingParametersSheetColorParameterViewModel(IMobileRelayCommandFactory mobileRelayCommandFactory,
            Func<IParameterViewModel[]> createParameters, SheetDrawingParameterIcon icon, IMainThreadDrawing drawing, Func<Argb> getArgb,
            bool isGroupStarter = false)
            : base(mobileRelayCommandFactory, createParameters, icon, drawing, isGroupStarter)
        {
            _getArgb = getArgb;
        }

        /// <summary>
        /// Never cached; each read calls the getter, so it returns the colour at the time of
        /// reading.
        /// </summary>
        public Argb Argb => _getArgb();

        /// <summary>
        /// Only a notification; the new value is fetched when the view reads Argb again.
        /// </summary>
        protected override void OnSettingsChanged() => RaisePropertyChanged(nameof(Argb));
    }
}
