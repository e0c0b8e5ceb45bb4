/*
 * Creates arrays of plugin infos and returns the next dummy plugin.
 */
namespace Mobile.Domain.Plugin
{
    public interface IPluginModelFactory
    {
        IPluginInfo[] Create();

        IPluginInfo GetNextDummyPlugin();
    }
}
