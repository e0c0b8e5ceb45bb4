/*
 * The test tools screen: a navigable, disposable view model that keeps its menu rows in a
 * UI-thread collection, plus an analytics screen id.
 */
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Navigation;
using Core.Container;
using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.TestTools;

public interface ITestToolsViewModel : Mobile.ViewModels.Base.INavigatableViewModel, IDisposable
{
    IUIThreadCollection<ITestToolsItemViewModel> Items { get; }
    string AnalyticScreenId { get; }
}
