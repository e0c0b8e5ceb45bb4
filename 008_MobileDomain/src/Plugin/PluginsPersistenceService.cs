/*
 * Keeps per-plugin display settings keyed by plugin id and a dense ordering over them. GetMemento
 * returns existing settings or creates enabled defaults, assigning each plugin without an order
 * the next number after the current maximum. Move reorders by shifting the plugins between two
 * positions and then raises SortingChanged. Both lock the settings dictionary, but nothing is
 * written until Save is called.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Persistence;
using System;
using System.Linq;

namespace Mobile.Domain.Plugin
{
    [Export(InstanceKind.Singleton, typeof(IPluginsPersistenceService))]
    public class PluginsPersistenceService : IPluginsPersistenceService
    {
        private readonly IPersistenceService _persistenceService;
        private readonly PluginsMemento _pluginsMemento;

        public PluginsPersistenceService(PluginsMemento pluginsMemento, IPersistenceService persistenceService)
        {
            _pluginsMemento = pluginsMemento;
            _persistenceService = persistenceService;
        }

        public PluginSettingsMemento GetMemento(long id)
        {
            // The dictionary itself is the lock object, shared with Move.
            lock (_pluginsMemento.Settings)
            {
                if (_pluginsMemento.Settings.TryGetValue(id, out var settingsMemento))
                {
                    // An order of 0 marks settings stored without one; such a plugin is appended
                    // after the current highest order.
                    if (settingsMemento.SortOrder == 0)
                    {
                        settingsMemento.SortOrder = GetNextAvailableSortOrder();
                    }

                    return settingsMemento;
                }

                // A new plugin starts enabled and visible everywhere, placed last in the order.
                var newSettingsMemento = new PluginSettingsMemento
                {
                    IsEnabled = true,
                    ShowInTradeTabs = true,
                    ShowInSymbolOverviewTabs = true,
                    ShowInSymbolOverviewEmbedded = true,
                    SortOrder = GetNextAvailableSortOrder(),
                };

                _pluginsMemento.Settings.Add(id, newSettingsMemento);
                
                return newSettingsMemento;
            }
        }

        public void Move(int fromSortOrder, int toSortOrder)
        {
            lock (_pluginsMemento.Settings)
            {
                // Moving toward the front: plugins in [to, from) shift back by one. Example:
                // orders 1 to 4 with Move(4, 2) turn 4 into 2, 2 into 3 and 3 into 4.
                if (fromSortOrder > toSortOrder)
                {
                    foreach (var pluginSettings in _pluginsMemento.Settings.Values)
                    {
                        if (pluginSettings.SortOrder == fromSortOrder)
                        {
                            pluginSettings.SortOrder = toSortOrder;
                        }
                        else if (pluginSettings.SortOrder >= toSortOrder && pluginSettings.SortOrder < fromSortOrder)
                        {
                            ++pluginSettings.SortOrder;
                        }
                    }
                }
                else
                {
                    // Moving toward the back, or to the same place: plugins in (from, to] shift
                    // forward by one. Example: Move(1, 3) turns 1 into 3, 2 into 1 and 3 into 2.
                    // With from equal to to, the range is empty and nothing changes.
                    foreach (var pluginSettings in _pluginsMemento.Settings.Values)
                    {
                        if (pluginSettings.SortOrder == fromSortOrder)
                        {
                            pluginSettings.SortOrder = toSortOrder;
                        }
                        else if (pluginSettings.SortOrder > fromSortOrder
                                 && pluginSettings.SortOrder <= toSortOrder)
                        {
                            --pluginSettings.SortOrder;
                        }
                    }
                }
            }

            // Raised outside the lock, and even when no plugin had the given order.
            SortingChanged?.Raise();
        }

        public void Save()
        {
            // Move and GetMemento only change memory; this queues the save, and its result is not
            // awaited.
            _persistenceService.SaveMementoAsync<PluginsMemento>();
        }

        public event Action? SortingChanged;

        private int GetNextAvailableSortOrder()
        {
            // Returns 1 for an empty dictionary, otherwise max + 1, so gaps left in the order are
            // never reused. Callers hold the lock.
            return _pluginsMemento.Settings.Count == 0 ? 1 : _pluginsMemento.Settings.Values.Max(s => s.SortOrder) + 1;
        }
    }
}
