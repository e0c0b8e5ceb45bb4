/*
 * Holds one plugin's descriptive data, its per-placement URLs and screen fractions, and the user's
 * visibility choices. IsEnabled, SortOrder and the three show-in switches are read from and
 * written to a PluginSettingsMemento passed in at construction. Each setter returns early when the
 * value is unchanged and otherwise raises Updated. Metadata such as draft, payable, broker limits
 * and placements is replaced wholesale by UpdateMetaData. UpdateFrom copies another instance with
 * the same Id and then raises Updated, while IconBytes raises its own IconBytesUpdated event.
 */
using System;
using System.Collections.Generic;
using Core.Tools.Extensions;
using Mobile.Domain.Equality;

namespace Mobile.Domain.Plugin
{
    [System.Diagnostics.DebuggerDisplay("Title: {Title}, IconUrl: {IconUrl}, IsEnabled: {IsEnabled}, HasSubscribers: {Updated != null}")]
    public sealed class PluginInfo : IPluginInfo
    {
        /// <summary>
        /// Backing store for IsEnabled, SortOrder and the show-in flags; the instance comes from
        /// the caller, so anyone else holding the same memento sees these writes.
        /// </summary>
        private readonly PluginSettingsMemento _memento;
        private byte[] _iconBytes;

        public int SortOrder => _memento.SortOrder;

        /// <summary>
        /// Keyed by placement, so it holds at most one entry per placement; the availability
        /// checks, GetUrl and GetScreenFraction all read this map.
        /// </summary>
        public IDictionary<PluginPlacement, PluginPlacementInfo> Placements { get; } = new Dictionary<PluginPlacement, PluginPlacementInfo>();

        public PluginInfo(
            long id,
            string title,
            string iconUrl,
            string description,
            string developerNickName,
            long developerUserId,
            string hashSum,
            PluginSettingsMemento memento)
        {
            _memento = memento;
            Id = id;
            Title = title;
            IconUrl = iconUrl;
            Description = description;
            DeveloperNickName = developerNickName;
            DeveloperUserId = developerUserId;
            HashSum = hashSum;
        }

        public string DeveloperNickName { get; set; }

        public long DeveloperUserId { get; set; }

        public string Description { get; set; }

        public string HashSum { get; set; }

        public long Id { get; }

        public string Title { get; set; }

        public string IconUrl { get; set; }

        public byte[] IconBytes
        {
            get => _iconBytes;
            // Raises IconBytesUpdated on every assignment, including null or the same array
            // assigned again.
            set
            {
                _iconBytes = value;
                IconBytesUpdated?.Invoke(this);
            }
        }

        public event Action<IPluginInfo> IconBytesUpdated;

        /// <summary>
        /// A show flag only counts when its placement exists; e.g. memento ShowInTradeTabs true but
        /// no TradeAppBottomSheet entry yields false.
        /// </summary>
        public bool ShowInTradeTabs => _memento.ShowInTradeTabs && IsTradeTabsPlacementAvailable;

        public bool ShowInSymbolOverviewTabs => _memento.ShowInSymbolOverviewTabs && IsSymbolOverviewTabsPlacementAvailable;

        public bool ShowInSymbolOverviewEmbedded => _memento.ShowInSymbolOverviewEmbedded && IsSymbolOverviewEmbeddedPlacementAvailable;

        public bool IsTradeTabsPlacementAvailable => Placements.ContainsKey(PluginPlacement.TradeAppBottomSheet);

        public bool IsSymbolOverviewTabsPlacementAvailable => Placements.ContainsKey(PluginPlacement.SymbolOverviewBottomSheet);

        public bool IsSymbolOverviewEmbeddedPlacementAvailable => Placements.ContainsKey(PluginPlacement.SymbolOverviewEmbedded);

        /// <summary>
        /// Returns null when the placement is absent, so a null result does not separate an absent
        /// placement from one whose Url is null.
        /// </summary>
        public string GetUrl(PluginPlacement placement)
        {
            if (!Placements.TryGetValue(placement, out var placementInfo))
            {
                return null;
            }

            return placementInfo.Url;
        }

        /// <summary>
        /// Null means either that the placement is absent or that its ScreenFraction is itself
        /// null.
        /// </summary>
        public float? GetScreenFraction(PluginPlacement placement)
        {
            if (!Placements.TryGetValue(placement, out var placementInfo))
            {
                return null;
            }

            return placementInfo.ScreenFraction;
        }

        /// <summary>
        /// Writing the current value is a no-op and raises no Updated; a real change is stored in
        /// the memento before Updated is raised.
        /// </summary>
        public void SetIsTradeTabsEnabled(bool enabled)
        {
            if (_memento.ShowInTradeTabs == enabled)
            {
                return;
            }

            _memento.ShowInTradeTabs = enabled;
            Updated.Raise();
        }

        public void SetIsSymbolOverviewTabsEnabled(bool enabled)
        {
            if (_memento.ShowInSymbolOverviewTabs == enabled)
            {
                return;
            }

            _memento.ShowInSymbolOverviewTabs = enabled;
            Updated.Raise();
        }

        public void SetIsSymbolOverviewEmbeddedEnabled(bool enabled)
        {
            if (_memento.ShowInSymbolOverviewEmbedded == enabled)
            {
                return;
            }

            _memento.ShowInSymbolOverviewEmbedded = enabled;
            Updated.Raise();
        }

        public bool IsEnabled
        {
            get => _memento.IsEnabled;
            // Same guard as the show-in setters: Updated is raised only when the stored value
            // actually changes.
            set
            {
                if (_memento.IsEnabled == value)
                {
                    return;
                }

                _memento.IsEnabled = value;
                Updated.Raise();
            }
        }

        public bool IsDraft { get; set; }
        public bool IsPayable { get; set; }
        public bool IsBrokerLimited { get; set; }
        /// <summary>
        /// Starts as an empty array rather than null, so a freshly built instance has a zero-length
        /// whitelist.
        /// </summary>
        public string[] BrokersWhiteList { get; set; } = Array.Empty<string>();

        public event Action Updated;

        /// <summary>
        /// Rebuilds Placements from the metadata list; it assigns through the indexer, so a
        /// placement listed twice keeps its last entry. This overload raises no Updated.
        /// </summary>
        public void UpdateMetaData(IPluginMetaDataInfo pluginMetaData)
        {
            IsDraft = pluginMetaData.IsDraft;
            IsPayable = pluginMetaData.IsPayable;
            IsBrokerLimited = pluginMetaData.IsBrokerLimited;
            BrokersWhiteList = pluginMetaData.BrokersWhiteList;

            Placements.Clear();
            foreach (var placementInfo in pluginMetaData.Placements)
            {
                Placements[placementInfo.Placement] = placementInfo;
            }
        }

        /// <summary>
        /// A source with a different Id is ignored. Icon bytes are copied only when the URL
        /// differs, so cached bytes survive when the URL matches. Updated is raised once at the
        /// end, even if no value changed.
        /// </summary>
        public void UpdateFrom(IPluginInfo plugin)
        {
            if (Id != plugin.Id)
            {
                return;
            }

            Title = plugin.Title;

            if (IconUrl != plugin.IconUrl)
            {
                IconUrl = plugin.IconUrl;
                IconBytes = plugin.IconBytes;
            }

            DeveloperNickName = plugin.DeveloperNickName;
            DeveloperUserId = plugin.DeveloperUserId;
            Description = plugin.Description;
            HashSum = plugin.HashSum;
            // Binds to the private IPluginInfo overload below, because it is the exact parameter
            // type.
            UpdateMetaData(plugin);

            Updated.Raise();
        }

        /// <summary>
        /// Copies metadata from another plugin. The whitelist array is shared by reference with the
        /// source. Add cannot hit a duplicate key, since the map was just cleared and the source is
        /// itself keyed by placement.
        /// </summary>
        private void UpdateMetaData(IPluginInfo sourcePlugin)
        {
            IsDraft = sourcePlugin.IsDraft;
            IsPayable = sourcePlugin.IsPayable;
            IsBrokerLimited = sourcePlugin.IsBrokerLimited;
            BrokersWhiteList = sourcePlugin.BrokersWhiteList;

            Placements.Clear();
            foreach (var placementInfo in sourcePlugin.Placements)
            {
                Placements.Add(placementInfo.Key, placementInfo.Value);
            }
        }
    }
}
