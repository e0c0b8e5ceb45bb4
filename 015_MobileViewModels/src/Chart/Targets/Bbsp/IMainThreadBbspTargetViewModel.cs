using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Targets.Bbsp.Levels;
using Mobile.ViewModels.Instrumentation.Collections;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.Bbsp
{
    public interface IMainThreadBbspTargetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        IUIThreadCollection<IBbspLevelViewModel>? Levels { get; }
    }
}
