/*
 * Describes a plugin button view model: what it shows, whether and in what order it appears, and
 * its two gesture commands.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

public interface IPluginButtonViewModel : IViewModel
{
    string? Title { get; }

    byte[]? IconBytes { get; }

    bool IsVisible { get; }

    int SortOrder { get; }

    IMobileCommand TapCommand { get; }

    IMobileCommand LongTapCommand { get; }
}
