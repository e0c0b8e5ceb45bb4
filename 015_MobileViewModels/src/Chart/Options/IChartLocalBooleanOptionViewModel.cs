/*
 * Declares a boolean chart option view model that adds a display name to
 * IChartBooleanOptionViewModel; it is kept apart from the other option interfaces in this folder.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Core.Container;
using Core.Binding.Core;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.ViewModels.Chart.Extensions;
using Core.Tools.Threading.SafeFields;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Options
{
    public interface IChartLocalBooleanOptionViewModel : IChartBooleanOptionViewModel
    {
        string Name { get; }
    }
}
