/*
 * Carries one indicator instance's metadata, id, parameter values and line styles exactly as they
 * are passed in, plus two order values. SortOrder is the indicator's own place. ParentSortOrder is
 * the order of the group it sits in; the group sets it when the indicator is added, and until then
 * it reads 0.
 */
using System;
using System.Collections.Generic;
using Core.Tools.Extensions;
using Mobile.AlgoModel.Indicators.LineStyles;
using Mobile.AlgoModel.Metadata;

namespace Mobile.AlgoModel.Indicators.Settings
{
    /// <summary>
    /// The settings of one indicator instance on the main thread.
    /// </summary>
    public class MainThreadIndicatorSettings : IMainThreadIndicatorSettings
    {
        public MainThreadIndicatorSettings(IIndicatorMetadata metadata,
                                           string instanceId,
                                           IReadOnlyDictionary<string, object> parameterValues,
                                           IReadOnlyList<IIndicatorLineStyle> lineStyles,
                                           int sortOrder)
        {
            Metadata = metadata;
            InstanceId = instanceId;
            ParameterValues = parameterValues;
            LineStyles = lineStyles;
            SortOrder = sortOrder;
        }

        public IIndicatorMetadata Metadata { get; }
        public string InstanceId { get; }
        /// <summary>
        /// The dictionary passed to the constructor is held by reference, not copied.
        /// </summary>
        public IReadOnlyDictionary<string, object> ParameterValues { get; }
        public IReadOnlyList<IIndicatorLineStyle> LineStyles { get; }
        public int SortOrder { get; private set; }
        public int ParentSortOrder { get; private set; }

        public event Action ParameterValuesUpdated;
        public event Action StyleUpdated;

        public void UpdateSortOrder(int sortOrder)
        {
            SortOrder = sortOrder;
        }

        public void UpdateParentSortOrder(int parentSortOrder)
        {
            ParentSortOrder = parentSortOrder;
        }
    }
}
