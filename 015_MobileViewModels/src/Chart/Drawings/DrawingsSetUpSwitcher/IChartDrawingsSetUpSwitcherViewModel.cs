using Core.Binding.Core;
using Mobile.ViewModels.Commands.Async;

namespace Mobile.ViewModels.Chart.Drawings.DrawingsSetUpSwitcher
{
    public interface IChartDrawingsSetUpSwitcherViewModel : IDisposable
    {
        string Title { get; }
        string AnalyticScreenId { get; }
        string DescriptionText { get; }
        bool IsDrawingShapeSelected { get; }
        IMobileCommand DrawingShapeCommand { get; }
        IMobileCommand DefaultShapeCommand { get; }
        IAsyncMobileRelayCommand? CancelCommand { get; }
        IAsyncMobileRelayCommand SubmitCommand { get; }
    }
}
