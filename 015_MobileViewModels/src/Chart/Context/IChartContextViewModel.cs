/*
 * A disposable view model that exposes zoom parameters, Y axis width and chart frame period. The
 * owner calls the two On methods after the date time transformation or the zoom parameters change.
 */
using Mobile.ViewModels.Base;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.ChartFrames;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Context
{
    public interface IChartContextViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        IZoomParameters ZoomParameters { get; }
        int YAxisWidth { get; }
        ChartFramePeriod ChartFramePeriod { get; }
        void OnDateTimeTransformationChanged();
        void OnZoomParametersChanged();
    }
}
