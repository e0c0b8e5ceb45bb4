/*
 * Turns an indicator's parameter values into a short text in parentheses, such as "(14, 2.5,
 * Yes)". Each value is formatted by its type, empty results are dropped, and nothing at all is
 * written when no value is left.
 */
using System;
using System.Globalization;
using System.Linq;
using Core.Container;
using Mobile.AlgoModel.Indicators.Parameters;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Chart.IndicatorList;

/// <summary>
/// Writes the values in their stored order; numbers have no group separators and use the
/// invariant culture, so they read the same in every language.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IParametersFormatter))]
public class ParametersFormatter : IParametersFormatter
{
    public string FormatShort(IUIThreadReadOnlyParameterValues parameterValues)
    {
        var values = parameterValues?.Values;
        // A null holder, null values or no values all give an empty string.
        if (values == null || values.Count == 0)
        {
            return string.Empty;
        }

        // Values that format to an empty string, such as null, are dropped: 14, null and true give
        // "(14, Yes)".
        var formattedValues = values.Values.Select(FormatValue).Where(v => v.Length > 0).ToArray();

        // When every value was dropped the result is empty, not "()".
        return formattedValues.Length == 0 ? string.Empty : $"({string.Join(", ", formattedValues)})";
    }

    private static string FormatValue(object value)
    {
        return value switch
        {
            null => string.Empty,
            bool boolValue => boolValue ? MobileStrings.Yes : MobileStrings.No,
            double doubleValue => doubleValue.ToString("0.########", CultureInfo.InvariantCulture),
            float floatValue => floatValue.ToString("0.########", CultureInfo.InvariantCulture),
            decimal decimalValue => decimalValue.ToString("0.########", CultureInfo.InvariantCulture),
            IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString() ?? string.Empty
        };
    }
}
