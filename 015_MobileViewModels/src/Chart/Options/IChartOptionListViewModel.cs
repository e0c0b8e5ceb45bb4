/*
 * Declares the chart's option list, which is bindable and disposable. Initialize takes a flag
 * named for the positions and orders options, and OptionsList exposes the options the list holds.
 */
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Base;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Chart;
using Mobile.Domain.Parameters;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Options
{
    public interface IChartOptionListViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        void Initialize(bool showPositionsAndOrdersOptions);
        IEnumerable<IChartOptionViewModel> OptionsList { get; }
    }
}
