using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.EquidistantChannel;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    public interface IDrawingParameterViewModelFactory
    {
        INamedParameterViewModel CreateDistancePipsParameter(IMainThreadEquidistantPriceChannel equidistantPriceChannel);
        INamedParameterViewModel CreatePriceParameter(IMainThreadDrawing drawing, Func<double?> getValue, Action<double> setValue = null);
        INamedParameterViewModel CreateDateTimeParameter(IMainThreadDrawing drawing, Func<DateTime?> getValue, Action<DateTime?> setValue);
        INamedParameterViewModel CreateHeader(string title);
    }
}
