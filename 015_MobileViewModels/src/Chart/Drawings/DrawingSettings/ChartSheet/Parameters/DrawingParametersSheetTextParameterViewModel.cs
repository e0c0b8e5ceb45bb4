using System;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters
{
    /// <summary>
    /// An entry of the drawing parameters sheet shown as a text label (a text drawing's own words) instead of an icon.
    /// </summary>
    public sealed class DrawingParametersSheetTextParameterViewModel : DrawingParametersSheetParameterViewModel, IDrawingParametersSheetTextParameterViewModel
    {
        private readonly Func<string> _getTitle;

        public DrawingParametersSheetTextParameterViewModel(IMobileRelayCommandFactory mobileRelayCommandFactory,
            Func<IParameterViewModel[]> createParameters, SheetDrawingParameterIcon icon, IMainThreadDrawing drawing, Func<string> getTitle,
            bool isGroupStarter = false)
            : base(mobileRelayCommandFactory, createParameters, icon, drawing, isGroupStarter)
        {
            _getTitle = getTitle;
        }

        public string Title => _getTitle();

        protected override void OnSettingsChanged() => RaisePropertyChanged(nameof(Title));
    }
}
