using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters
{
    /// <summary>
    /// The text size entry of the drawing parameters sheet, shown as the number itself.
    /// </summary>
    public interface IDrawingParametersSheetTextSizeParameterViewModel : IDrawingParametersSheetParameterViewModelBase, IViewModel
    {
        int TextSize { get; }

        bool IsSelected { get; }

        bool IsGroupStarter { get; }

        IMobileCommand TapCommand { get; }
    }
}
