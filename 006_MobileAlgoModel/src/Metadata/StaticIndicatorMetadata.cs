/*
 * Scans the indicator assembly by reflection and turns each marked class into an IndicatorMetadata
 * with its parameter and line descriptions. Build runs only on the first access to Metadatas, and
 * the resulting array is reused after that. Create reads each class's public instance properties
 * once and splits them into parameters and outputs; the output lines take their colors in turn
 * from a fixed palette.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Core.Tools.System;
using Mobile.Domain.Chart;
using Mobile.Indicators.Attributes;

namespace Mobile.AlgoModel.Metadata;

/// <summary>
/// The metadata of the built-in indicators, read once from the indicator classes: every concrete
/// indicator marked [Indicator] gives one entry, its [Parameter] properties (in declaration order)
/// the parameters and its [Output] properties the lines. A series parameter defaults to the Close
/// series. The type id is derived from the class name, so it stays the same from run to run.
/// </summary>
public static class StaticIndicatorMetadata
{
    /// <summary>
    /// Colors given to output lines by position; the list wraps, so a fifth output gets the first
    /// color again.
    /// </summary>
    private static readonly Argb[] _lineColors =
    {
        new(255, 0, 120, 215),
        new(255, 232, 17, 35),
        new(255, 16, 137, 62),
        new(255, 255, 140, 0),
    };

    /// <summary>
    /// With its default mode, Lazy builds the array once even if several threads ask for it at the
    /// same time.
    /// </summary>
    private static readonly Lazy<IndicatorMetadata[]> _metadatas = new(Build);

    public static IndicatorMetadata[] Metadatas => _metadatas.Value;

    private static IndicatorMetadata[] Build()
    {
        // Attributes are read without inheritance, so a subclass of a marked indicator needs its
        // own [Indicator]. Ordinal sorting by Name makes the order independent of culture and of
        // the order GetTypes returns.
        return typeof(Mobile.Indicators.Interfaces.Indicator).Assembly.GetTypes()
            .Where(type => type.IsClass && !type.IsAbstract && typeof(Mobile.Indicators.Interfaces.Indicator).IsAssignableFrom(type))
            .Select(type => (Type: type, Attribute: type.GetCustomAttribute<IndicatorAttribute>(false)))
            .Where(item => item.Attribute != null)
            .OrderBy(item => item.Attribute.Name, StringComparer.Ordinal)
            .Select(item => Create(item.Type, item.Attribute))
            .ToArray();
    }

    private static IndicatorMetadata Create(Type type, IndicatorAttribute attribute)
    {
        // Only public instance properties are considered, ordered by MetadataToken.
        var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .OrderBy(property => property.MetadataToken)
            .ToArray();

        var parameters = properties
            .Select(property => (Property: property, Attribute: property.GetCustomAttribute<ParameterAttribute>(false)))
            .Where(item => item.Attribute != null)
            .Select(item => CreateParameter(item.Property, item.Attribute))
            .ToArray();

        var lines = properties
            .Select(property => (Property: property, Attribute: property.GetCustomAttribute<OutputAttribute>(false)))
            .Where(item => item.Attribute != null)
            .Select((item, index) => new LineMetadata
            {
                Type = item.Attribute.Name,
                Thickness = 1,
                Argb = _lineColors[index % _lineColors.Length],
                TargetProperty = item.Property.Name,
                PlotType = PlotType.Line,
                IsUsedInAutoScale = true,
                JsonPropertyName = ToJsonName(item.Property.Name),
            })
            .ToArray();

        return new IndicatorMetadata
        {
            Name = attribute.Name,
            ShortName = attribute.ShortName ?? attribute.Name,
            Type = type,
            TypeGuid = CreateTypeGuid(type),
            Parameters = parameters,
            Lines = lines,
            IsOverlay = attribute.IsOverlay,
            IsPercentage = attribute.IsPercentage,
            Group = attribute.Group,
        };
    }

    private static ParameterMetadata CreateParameter(PropertyInfo property, ParameterAttribute attribute)
    {
        // Any property typed as DataSeries or a subtype is a series parameter, and its default is
        // replaced by the Close series name.
        var isSeries = typeof(Mobile.Indicators.Internals.DataSeries).IsAssignableFrom(property.PropertyType);
        return new ParameterMetadata
        {
            FriendlyName = attribute.Name ?? property.Name,
            DefaultValue = isSeries ? Series.MarketDataSeriesIdentities.CloseName : attribute.DefaultValue,
            MinValue = attribute.MinValue == double.MinValue ? null : attribute.MinValue,
            MaxValue = attribute.MaxValue == double.MaxValue ? null : attribute.MaxValue,
            Step = attribute.Step,
            PropertyName = property.Name,
            JsonPropertyName = ToJsonName(property.Name),
            ValueType = property.PropertyType,
        };
    }

    private static string ToJsonName(string propertyName)
    {
        // Lowers only the first character: "Periods" becomes "periods" and "MAType" becomes
        // "mAType". Null or empty input comes back unchanged.
        return string.IsNullOrEmpty(propertyName) ? propertyName : char.ToLowerInvariant(propertyName[0]) + propertyName[1..];
    }

    private static Guid CreateTypeGuid(Type type)
    {
        // MD5 yields exactly the 16 bytes a Guid needs. The input includes the full type name, so
        // renaming the class or moving it to another namespace changes the id.
        var hash = MD5.HashData(Encoding.UTF8.GetBytes("Mobile.Indicators:" + type.FullName));
        return new Guid(hash);
    }
}
