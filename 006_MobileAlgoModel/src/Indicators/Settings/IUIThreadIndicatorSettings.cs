/*
 * Adds a SortOrderChanged event to indicator settings for the UI thread.
 */
using System;

namespace Mobile.AlgoModel.Indicators.Settings;

public interface IUIThreadIndicatorSettings : IIndicatorSettings
{
    event Action SortOrderChanged;
}
