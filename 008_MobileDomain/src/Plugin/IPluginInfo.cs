/*
 * Mutable plugin record: identity, developer, broker limits, placement flags and URLs, icon bytes
 * and sort order. INotifyUpdated supplies change notification, and IconBytesUpdated reports icon
 * changes separately.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Equality;

namespace Mobile.Domain.Plugin
{
    public interface IPluginInfo : INotifyUpdated
    {
        long Id { get; }

        string Title { get; }

        string IconUrl { get; }

        byte[]? IconBytes { get; set; }

        bool IsEnabled { get; set; }

        string DeveloperNickName { get; }

        long DeveloperUserId { get; }

        string Description { get; }

        string HashSum { get; }

        bool IsBrokerLimited { get; }

        /// <summary>
        /// Paired with IsBrokerLimited. Both also come in the IPluginMetaDataInfo that
        /// UpdateMetaData takes.
        /// </summary>
        string[] BrokersWhiteList { get; }

        bool IsDraft { get; }

        bool IsPayable { get; }

        bool ShowInTradeTabs { get; }

        bool ShowInSymbolOverviewTabs { get; }

        bool ShowInSymbolOverviewEmbedded { get; }

        bool IsTradeTabsPlacementAvailable { get; }

        bool IsSymbolOverviewTabsPlacementAvailable { get; }

        bool IsSymbolOverviewEmbeddedPlacementAvailable { get; }

        IDictionary<PluginPlacement, PluginPlacementInfo> Placements { get; }

        int SortOrder { get; }

        /// <summary>
        /// Passes the plugin itself, so one handler can serve many plugins.
        /// </summary>
        event Action<IPluginInfo> IconBytesUpdated;

        string GetUrl(PluginPlacement placement);

        float? GetScreenFraction(PluginPlacement placement);

        void UpdateMetaData(IPluginMetaDataInfo pluginMetaData);

        void SetIsTradeTabsEnabled(bool enabled);

        void SetIsSymbolOverviewTabsEnabled(bool enabled);

        void SetIsSymbolOverviewEmbeddedEnabled(bool enabled);

        /// <summary>
        /// Takes a whole IPluginInfo as its source, whereas UpdateMetaData takes only metadata.
        /// </summary>
        void UpdateFrom(IPluginInfo plugin);
    }
}
