/*
 * Contract for the plugins panel's add button: its title, icon bytes, visibility, sort position,
 * and tap and long-tap commands.
 */
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

public interface IAddPluginButtonViewModel : IViewModel, INotifyPropertyChanged, IDisposable, IPluginButtonViewModel
{
    string Title { get; }
    byte[] IconBytes { get; }
    bool IsVisible { get; }
    int SortOrder { get; }
    Core.Binding.Core.IMobileCommand TapCommand { get; }
    Core.Binding.Core.IMobileCommand LongTapCommand { get; }
}
