using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Services.Navigation;
using System;

namespace Mobile.ViewModels.Chart.Drawings;

public interface IDrawingCollectionViewModelFactory
{
    IDrawingCollectionViewModel Create(IMainThreadDrawingRepository mainThreadDrawingRepository, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext);
}
