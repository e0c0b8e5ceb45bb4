/*
 * Declares the view model of the chart's ask option: a boolean chart option as
 * IChartBooleanOptionViewModel defines it, with a display name added.
 */
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Options
{
    public interface IChartAskOptionViewModel : IChartBooleanOptionViewModel
    {
        string Name { get; }
    }
}
