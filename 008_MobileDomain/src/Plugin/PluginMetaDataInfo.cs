using System.Text.Json;
using System.Diagnostics.CodeAnalysis;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Domain.Plugin;

/// <summary>
/// Immutable set of parsed plugin settings. Both arrays are kept as the references passed in, so
/// whoever built them still shares them.
/// </summary>
public class PluginMetaDataInfo : IPluginMetaDataInfo
{
    /// <summary>
    /// Parametrized constructor
    /// </summary>
    /// <param name="isDraft">A flag whether this plugin is in draft state</param>
    /// <param name="isPayable">A flag whether this plugin is payable</param>
    /// <param name="isBrokerLimited">A flag whether this plugin can be used only by certain brokers</param>
    /// <param name="brokersWhiteList">A list of broker IDs allowed to use this plugin</param>
    /// <param name="placements">A list of placements that the application must provide</param>
    public PluginMetaDataInfo(bool isDraft,
                              bool isPayable,
                              bool isBrokerLimited,
                              string[] brokersWhiteList,
                              PluginPlacementInfo[] placements)
    {
        IsDraft = isDraft;
        IsPayable = isPayable;
        IsBrokerLimited = isBrokerLimited;
        // Parser and factory always pass an empty array here, never null. A direct caller must do
        // the same.
        BrokersWhiteList = brokersWhiteList;
        Placements = placements;
    }

    /// <inheritdoc />
    public bool IsDraft { get; }

    /// <inheritdoc />
    public bool IsPayable { get; }

    /// <inheritdoc />
    public bool IsBrokerLimited { get; }

    /// <inheritdoc />
    public string[] BrokersWhiteList { get; }

    /// <inheritdoc />
    public PluginPlacementInfo[] Placements { get; }
}
