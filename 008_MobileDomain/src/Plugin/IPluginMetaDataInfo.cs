/*
 * Parsed plugin metadata: draft and payable flags, broker limits, a whitelist and a placement
 * array.
 */
namespace Mobile.Domain.Plugin
{
    public interface IPluginMetaDataInfo
    {
        bool IsDraft { get; }

        bool IsPayable { get; }

        bool IsBrokerLimited { get; }

        string[] BrokersWhiteList { get; }

        PluginPlacementInfo[] Placements { get; }
    }
}
