using Mobile.Domain.Drawings.FibonacciExpansion;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet
{
    public interface IFibonacciExpansionCoordinateParametersFactory
    {
        IDrawingParametersSheetParameterViewModel[] CreateParameters(IMainThreadFibonacciExpansion mainThreadFibonacciExpansion);
    }
}
