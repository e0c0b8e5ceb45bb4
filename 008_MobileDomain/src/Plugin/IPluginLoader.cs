/*
 * Loads all plugin infos, or one by id with a possibly null result, and has a Loaded event.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mobile.Domain.Plugin
{
    public interface IPluginLoader
    {
        IReadOnlyList<IPluginInfo> PluginInfos { get; }

        Task Load();

        Task<IPluginInfo?> LoadById(long id);

        event Action Loaded;
    }
}
