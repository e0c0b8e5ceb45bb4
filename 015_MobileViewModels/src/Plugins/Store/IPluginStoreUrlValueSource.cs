/*
 * Value source giving the plugin store address as a string.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Plugins.Store;

public interface IPluginStoreUrlValueSource : IValueSource<string>
{
}
