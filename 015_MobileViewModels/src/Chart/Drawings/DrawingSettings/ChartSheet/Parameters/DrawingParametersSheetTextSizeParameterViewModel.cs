/*
 * Adds the drawing's text size to the base sheet entry. It is read through a getter on every
 * access, and the entry raises a property change for TextSize whenever the base reports that
 * settings changed.
 */
using System;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters
{
    /// <summary>
    /// The text size entry of the drawing parameters sheet, shown as the drawing's text size itself.
    /// </summary>
    public sealed class DrawingParametersSheetTextSizeParameterViewModel : DrawingParametersSheetParameterViewModel, IDrawingParametersSheetTextSizeParameterViewModel
    {
        private readonly Func<int> _getTextSize;

        public DrawingParametersSheetTextSizeParameterViewModel(IMobileRelayCommandFactory mobileRelayCommandFactory,
            Func<IParameterViewModel[]> createParameters, SheetDrawingParameterIcon icon, IMainThreadDrawing drawing, Func<int> getTextSize,
            bool isGroupStarter = false)
            : base(mobileRelayCommandFactory, createParameters, icon, drawing, isGroupStarter)
        {
            _getTextSize = getTextSize;
        }

        /// <summary>
        /// Not stored; each read calls the getter, so it always reflects the drawing at read time.
        /// </summary>
        public int TextSize => _getTextSize();

        /// <summary>
        /// The entry only notifies, and bound views fetch the new size by reading TextSize.
        /// </summary>
        protected override void OnSettingsChanged() => RaisePropertyChanged(nameof(TextSize));
    }
}
