/*
 * Exposes a panel's plugin buttons as a UI-thread collection; it is disposable, so whoever owns it
 * must dispose it.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

public interface IPluginButtonsControlViewModel : IViewModel, IDisposable
{
    UIThreadCollection<IPluginButtonViewModel> Buttons { get; }
}
