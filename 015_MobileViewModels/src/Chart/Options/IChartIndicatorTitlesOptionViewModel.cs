/*
 * Declares the view model of the chart's indicator titles option: a boolean chart option as
 * IChartBooleanOptionViewModel defines it, with a display name added for the list.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Core.Container;
using Core.Binding.Core;
using Mobile.Domain.Chart;
using Mobile.AlgoModel.Chart;
using Mobile.LocalizedStrings;
using Core.Tools.Threading.SafeFields;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Options
{
    public interface IChartIndicatorTitlesOptionViewModel : IChartBooleanOptionViewModel
    {
        string Name { get; }
    }
}
