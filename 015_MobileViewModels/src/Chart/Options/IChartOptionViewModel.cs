using System;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Chart.Options
{
    /// <summary>
    /// A row of the chart options list.
    /// </summary>
    public interface IChartOptionViewModel : IViewModel, IDisposable
    {
        string Name { get; }
    }
}
