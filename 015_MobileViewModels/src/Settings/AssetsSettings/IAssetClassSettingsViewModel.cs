/*
 * Settings view model of one asset class, giving its name.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Settings.AssetsSettings
{
	public interface IAssetClassSettingsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
	{
		string Name { get; }
	}
}
