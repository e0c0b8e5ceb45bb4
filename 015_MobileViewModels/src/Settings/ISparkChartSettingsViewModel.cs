/*
 * Spark chart settings contract: list options that each carry a SparkChartPeriod value, and the
 * selected option, which can be read and set.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Controls.ListOption;
using System.ComponentModel;

namespace Mobile.ViewModels.Settings
{
    public interface ISparkChartSettingsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        IEnumerable<IListOptionViewModelWithValue<SparkChartPeriod>> Options { get; }
        IListOptionViewModelWithValue<SparkChartPeriod> SelectedSparkChartPeriod { get; set; }
    }
}
