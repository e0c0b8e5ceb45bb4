/*
 * Turns indicator metadata into a default IndicatorJson for the given id. It copies the metadata's
 * default parameter values and adds one visible line entry per metadata line, using that line's
 * colour and thickness.
 */
using Core.Container;
using Mobile.AlgoModel.Extensions;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Chart.JsonObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Chart.Settings;

[Export(typeof(IDefaultIndicatorJsonFactory))]
public class DefaultIndicatorJsonFactory : IDefaultIndicatorJsonFactory
{
    public IndicatorJson Create(string guid, IndicatorMetadata metadata)
    {
        // A new map, so edits to the JSON parameters do not change the metadata's own defaults
        // collection; a repeated key keeps the last value.
        var parameterValues = new Dictionary<string, object>();
        foreach (var kv in metadata.GetDefaultParameterValues())
        {
            parameterValues[kv.Key] = kv.Value;
        }

        // Lines are keyed by JsonPropertyName, so two lines with the same name make ToDictionary
        // throw. The checked cast throws OverflowException for a thickness outside the int range
        // instead of wrapping.
        var lines = metadata.Lines.ToDictionary(ls => ls.JsonPropertyName, ls => new IndicatorLineJson
        {
            Visible = true,
            Color = ls.Argb,
            Width = checked((int)ls.Thickness),
        });

        return new IndicatorJson
        {
            Data = new IndicatorDataJson
            {
                IndicatorId = guid
            },
            TypeId = metadata.TypeGuid.ToString(),
            TypeName = metadata.Type.Name,
            Lines = lines,
            Parameters = parameterValues
        };
    }
}
