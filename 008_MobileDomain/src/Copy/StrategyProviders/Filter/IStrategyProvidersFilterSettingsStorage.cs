/*
 * Holds the current strategy provider filter settings and takes replacements as whole settings
 * objects. Two separate events, SettingsChanged and SortingChanged, let listeners react to sorting
 * apart from the other filters.
 */
using System;

namespace Mobile.Domain.Copy.StrategyProviders.Filter
{
    public interface IStrategyProvidersFilterSettingsStorage
    {
        IStrategyProvidersFilterSettings CurrentSettings { get; }
        event Action SettingsChanged;
        event Action SortingChanged;
        void ApplySettings(IStrategyProvidersFilterSettings settings);
        void ApplySorting(IStrategyProvidersFilterSettings filterSettings);
    }
}
