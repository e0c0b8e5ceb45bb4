/*
 * Gives per-plugin settings mementoes by id and handles sort-order moves, saving and a sorting
 * change event.
 */
using System;

namespace Mobile.Domain.Plugin
{
    public interface IPluginsPersistenceService
    {
        PluginSettingsMemento GetMemento(long id);

        void Move(int fromSortOrder, int toSortOrder);

        void Save();

        event Action SortingChanged;
    }
}
