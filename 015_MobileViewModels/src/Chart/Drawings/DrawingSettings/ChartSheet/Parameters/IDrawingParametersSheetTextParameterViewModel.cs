using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters
{
    /// <summary>
    /// An entry of the drawing parameters sheet shown as a text label instead of an icon.
    /// </summary>
    public interface IDrawingParametersSheetTextParameterViewModel : IDrawingParametersSheetParameterViewModelBase, IViewModel
    {
        string Title { get; }

        bool IsSelected { get; }

        bool IsGroupStarter { get; }

        IMobileCommand TapCommand { get; }
    }
}
