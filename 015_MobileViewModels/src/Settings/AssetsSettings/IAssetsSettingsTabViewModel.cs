/*
 * Assets settings tab contract: asset class settings view models kept in a UI-thread collection,
 * with a title and an analytics screen id.
 */
using System;
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Persistence.Mementoes;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Settings.AssetsSettings
{
	public interface IAssetsSettingsTabViewModel : IViewModel, INotifyPropertyChanged, ITabViewModel, IDisposable
	{
		UIThreadCollection<IAssetClassSettingsViewModel> Assets { get; }
		string AnalyticScreenId { get; }
		string Title { get; }
	}
}
