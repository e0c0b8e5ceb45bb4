/*
 * Declares a sortable UI-thread indicator group with an id, its indicator settings and a height
 * percentage with a change event.
 */
using System;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.AlgoModel.Indicators.Settings;

public interface IUIThreadIndicatorGroup : ISortOrder
{
    string Id { get; }

    IRepositoryItemsCollection<UIThreadIndicatorSettings> Indicators { get; }

    decimal HeightPercentage { get; }

    event Action HeightPercentageChanged;
}
