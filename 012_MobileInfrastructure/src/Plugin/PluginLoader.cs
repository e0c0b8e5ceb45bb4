/*
 * Fetches the user's algorithm access list and then searches those algorithms by id. The search
 * keeps only web plugins, translates them, and attaches parsed metadata when it parses. Load
 * replaces PluginInfos and raises Loaded. LoadById returns a single plugin and changes no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Server.Interfaces;
using Core.Protobuf.Social;
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Extensions;
using Mobile.Domain.Plugin;

namespace Mobile.Infrastructure.Plugin;

/// <summary>
/// Loads the user's plugins from the social server: the algorithms of the user's algo access list that are web
/// plugins, found by id with the algorithm search, each with its file's metadata (its placements and their pages).
/// A failed request keeps the plugins of the last load.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IPluginLoader))]
public sealed class PluginLoader : IPluginLoader
{
    private readonly ICIdCommunicator _cIdCommunicator;
    private readonly IPluginMetaDataParser _pluginMetaDataParser;
    private readonly IPluginTranslator _pluginTranslator;

    public PluginLoader(ICIdCommunicator cIdCommunicator, IPluginTranslator pluginTranslator, IPluginMetaDataParser pluginMetaDataParser)
    {
        _cIdCommunicator = cIdCommunicator;
        _pluginTranslator = pluginTranslator;
        _pluginMetaDataParser = pluginMetaDataParser;
    }

    /// <summary>
    /// Empty until the first successful load; failed loads leave the previous list in place.
    /// </summary>
    public IReadOnlyList<IPluginInfo> PluginInfos { get; private set; } = Array.Empty<IPluginInfo>();

    public event Action Loaded;

    public async Task Load()
    {
        // Both requests wait until the connection is ready before sending.
        await _cIdCommunicator.ReadyAsync(PublicCancellationToken.None);
        var access = await _cIdCommunicator.SendRequestAsTask<ProtoSLAlgoAccessListRes>(new ProtoSLAlgoAccessListReq(), PublicCancellationToken.None);
        // A failed access request ends the load without raising Loaded.
        if (!access.Succeed)
            return;

        // Duplicate ids are sent once. Example: access entries for algorithms 5, 5 and 7 search
        // for 5 and 7.
        var plugins = await Search(access.Response.Access.Select(a => a.AlgorithmId).Distinct().ToArray());
        // Null means the search request failed, so the old list stays and Loaded is not raised.
        if (plugins == null)
            return;

        // The list is replaced before Loaded is raised, so handlers read the new plugins.
        PluginInfos = plugins;
        Loaded?.Invoke();
    }

    public async Task<IPluginInfo?> LoadById(long id)
    {
        await _cIdCommunicator.ReadyAsync(PublicCancellationToken.None);
        // Returns null when the search fails, finds nothing, or finds an algorithm that is not a
        // web plugin.
        return (await Search(new[] { id }))?.FirstOrDefault();
    }

    private async Task<IReadOnlyList<IPluginInfo>?> Search(long[] algorithmIds)
    {
        // No ids means no request: Load then sets an empty list and still raises Loaded.
        if (algorithmIds.Length == 0)
            return Array.Empty<IPluginInfo>();

        var result = await _cIdCommunicator.SendRequestAsTask<ProtoSLAlgoSearchRes>(new ProtoSLAlgoSearchReq { AlgorithmId = algorithmIds }, PublicCancellationToken.None);
        if (!result.Succeed)
            return null;

        // Algorithms of other types are dropped, so the result can be shorter than the ids asked
        // for.
        return result.Response.AlgoInfo.Where(a => a.AlgoInfo.Type == ProtoSLAlgoType.WEB_PLUGIN).Select(ToPlugin).ToArray();
    }

    private IPluginInfo ToPlugin(ProtoSLAlgoInfo protoAlgoInfo)
    {
        var plugin = _pluginTranslator.ToDomain(protoAlgoInfo);
        // If parsing fails, the plugin is still returned, only without metadata.
        if (_pluginMetaDataParser.TryParse(protoAlgoInfo.Metadata, out var metaData))
            plugin.UpdateMetaData(metaData);
        return plugin;
    }
}
