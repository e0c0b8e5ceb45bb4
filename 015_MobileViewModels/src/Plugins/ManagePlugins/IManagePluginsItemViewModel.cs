/*
 * One row in plugin management, with icon bytes, a title, a sort order, and settings and delete
 * commands. It raises property changes and is disposable.
 */
using System;
using System.ComponentModel;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Plugins.ManagePlugins
{
    public interface IManagePluginsItemViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        byte[] IconBytes { get; }
        string Title { get; }
        int SortOrder { get; }
        IMobileCommand SettingsCommand { get; }
        IMobileCommand DeleteCommand { get; }
    }
}
