/*
 * One selectable ROI period with change notifications: its period value, its title, a command that
 * selects it and a flag for whether it is selected.
 */
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Copy.Roi;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Core.Binding.Core;
using Core.Tools.Threading.SafeFields;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

public interface IRoiPeriodViewModel : INotifyPropertyChanged, IDisposable
{
    StrategyRoiPeriod Period { get; }
    string Title { get; }
    IMobileCommand SelectCommand { get; }
    bool IsSelected { get; }
}
