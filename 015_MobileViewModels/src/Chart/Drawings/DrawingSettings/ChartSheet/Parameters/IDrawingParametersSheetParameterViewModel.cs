using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters
{
    /// <summary>
    /// An icon entry of the drawing parameters sheet.
    /// </summary>
    public interface IDrawingParametersSheetParameterViewModel : IDrawingParametersSheetParameterViewModelBase, IViewModel
    {
        SheetDrawingParameterIcon Icon { get; }

        bool IsSelected { get; set; }

        /// <summary>
        /// True for the first entry of a group; the sheet puts a divider before it.
        /// </summary>
        bool IsGroupStarter { get; }

        IMobileCommand TapCommand { get; }
    }
}
