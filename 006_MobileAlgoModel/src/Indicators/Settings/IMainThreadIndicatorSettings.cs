/*
 * Adds to indicator settings a parent sort order and setters for both its own and its parent's
 * sort order.
 */
using Core.Tools.System;
using Mobile.Domain.DataSeries;

namespace Mobile.AlgoModel.Indicators.Settings;

public interface IMainThreadIndicatorSettings : IIndicatorSettings
{
    int ParentSortOrder { get; }

    void UpdateSortOrder(int sortOrder);
    void UpdateParentSortOrder(int parentSortOrder);
}
