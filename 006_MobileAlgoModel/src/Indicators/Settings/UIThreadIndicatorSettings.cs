/*
 * Holds the settings of one indicator instance: its metadata, instance id, parameter values, line
 * styles and sort order. Changes go only through the explicit IMutableIndicatorSettings members,
 * so code holding the class or IUIThreadIndicatorSettings can read the values but has no direct
 * way to change them. Each update replaces the stored value and then raises its own event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Extensions;
using Mobile.AlgoModel.Indicators.LineStyles;
using Mobile.AlgoModel.Metadata;

namespace Mobile.AlgoModel.Indicators.Settings
{
    public class UIThreadIndicatorSettings : IUIThreadIndicatorSettings, IMutableIndicatorSettings
    {
        public UIThreadIndicatorSettings(IIndicatorMetadata metadata,
                                         string instanceId,
                                         IReadOnlyDictionary<string, object?> parameterValues,
                                         IReadOnlyList<IndicatorLineStyle> lineStyles,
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
        public IReadOnlyDictionary<string, object?> ParameterValues { get; private set; }
        public IReadOnlyList<IIndicatorLineStyle> LineStyles { get; private set; }
        public event Action? ParameterValuesUpdated;
        public event Action? StyleUpdated;
        public int SortOrder { get; private set; }
        public event Action? SortOrderChanged;

        void IMutableIndicatorSettings.UpdateSortOrder(int sortOrder)
        {
            SortOrder = sortOrder;
            SortOrderChanged.Raise();
        }

        void IMutableIndicatorSettings.UpdateParameterValues(Dictionary<string, object?> parameterValues)
        {
            // The passed dictionary is stored as is, not copied.
            ParameterValues = parameterValues;
            ParameterValuesUpdated.Raise();
        }

        void IMutableIndicatorSettings.UpdateStyle(IIndicatorLineStyle updatedLineStyle)
        {
            // Rebuilds the list in the same order. Every entry whose Metadata equals the updated
            // style's gets a fresh IndicatorLineStyle, and the rest are kept. With no match the
            // list content stays the same, yet StyleUpdated still fires.
            LineStyles = LineStyles.Select(sourceLineStyle => CreateIndicatorLineStyle(updatedLineStyle, sourceLineStyle)).ToList();
            StyleUpdated.Raise();
        }

        private static IIndicatorLineStyle CreateIndicatorLineStyle(IIndicatorLineStyle updatedLineStyle, IIndicatorLineStyle sourceLineStyle)
        {
            // The new entry takes all four values from the updated style, so the list never holds
            // the passed object itself.
            return sourceLineStyle.Metadata == updatedLineStyle.Metadata
                       ? new IndicatorLineStyle(updatedLineStyle.Metadata, updatedLineStyle.Argb, updatedLineStyle.LineDash, updatedLineStyle.LineWidth)
                       : sourceLineStyle;
        }
    }
}
