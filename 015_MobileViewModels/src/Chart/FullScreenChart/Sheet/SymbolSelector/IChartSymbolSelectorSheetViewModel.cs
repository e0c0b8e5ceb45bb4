using Core.Binding.Core;
using Mobile.ViewModels.Instrumentation.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.SymbolSelector
{
    public interface IChartSymbolSelectorSheetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        IUIThreadCollection<IChartSymbolSelectorItemViewModel> Symbols { get; }
        IMobileCommand FindSymbolCommand { get; }
    }
}
