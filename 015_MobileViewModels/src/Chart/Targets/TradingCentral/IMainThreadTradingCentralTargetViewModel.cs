using System;
using System.Collections.Generic;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;
using Mobile.ViewModels.Instrumentation.Collections;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral;

public interface IMainThreadTradingCentralTargetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    IUIThreadCollection<ITradingCentralLevelWrapperViewModel>? Levels { get; }
}
