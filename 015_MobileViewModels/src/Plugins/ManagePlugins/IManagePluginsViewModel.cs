/*
 * Plugin management page that holds plugin rows in an IUIThreadCollection and exposes an IsEmpty
 * flag and an add command. It is navigatable and disposable.
 */
using System;
using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Plugins.ManagePlugins
{
    public interface IManagePluginsViewModel : INavigatableViewModel, IAnalyticIdProvider, IDisposable
    {
        IUIThreadCollection<IManagePluginsItemViewModel> Plugins { get; }
        bool IsEmpty { get; }
        IMobileCommand AddCommand { get; }
    }
}
