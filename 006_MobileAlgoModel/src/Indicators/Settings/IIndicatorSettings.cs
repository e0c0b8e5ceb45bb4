/*
 * Declares an indicator's settings as a sortable item: its metadata, instance id, parameter values
 * keyed by string, ordered line styles, and events for parameter and style changes.
 */
using System;
using System.Collections.Generic;
using Mobile.AlgoModel.Indicators.LineStyles;
using Mobile.AlgoModel.Metadata;

namespace Mobile.AlgoModel.Indicators.Settings;

public interface IIndicatorSettings : ISortOrder
{
    IIndicatorMetadata Metadata { get; }

    string InstanceId { get; }

    IReadOnlyDictionary<string, object> ParameterValues { get; }
    IReadOnlyList<IIndicatorLineStyle> LineStyles { get; }

    event Action ParameterValuesUpdated;
    event Action StyleUpdated;
}
