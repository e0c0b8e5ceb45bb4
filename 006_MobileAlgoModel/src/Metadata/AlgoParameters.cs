/*
 * Holds one indicator's parameter values, built from its metadata with default values.
 * SetParameterValues fills them from a dictionary keyed by JSON name and converts each raw value
 * to the declared type. AreParametersSame compares such a dictionary with the current values.
 * Values are read back keyed by property name, or through GetControllerParameters keyed by JSON
 * name, where data-series parameters become a series identity. ReloadParameters rebuilds the list
 * while keeping values that still fit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.DataSeries;

namespace Mobile.AlgoModel.Metadata
{
    /// <summary>
    ///     Параметры, которые задается для индикатора
    /// </summary>
    public class AlgoParameters
    {
        private readonly IIndicatorMetadata _indicatorMetadata;

        public AlgoParameters(IIndicatorMetadata indicatorMetadata)
        {
            _indicatorMetadata = indicatorMetadata;
            // One Parameter per metadata entry, in metadata order, each starting at its
            // DefaultValue.
            Parameters = _indicatorMetadata.Parameters.Select(parameterMetadata => new Parameter(parameterMetadata, parameterMetadata.DefaultValue)).ToList();
        }

        [NotNull]
        public List<Parameter> Parameters { get; private set; }

        /// <summary>
        /// Keyed by PropertyName, unlike the JSON-name keys used elsewhere; ToDictionary throws if
        /// two parameters share a property name.
        /// </summary>
        public Dictionary<string, object> ValueByParameterName => Parameters.ToDictionary(parameter => parameter.Metadata.PropertyName, parameter => parameter.Value);

        /// <summary>
        ///     Получить параметры в формате, необходимом для передачи в контроллер
        /// </summary>
        [NotNull]
        public Dictionary<string, object> GetControllerParameters(IMainThreadDataManager dataManager)
        {
            var result = new Dictionary<string, object>();
            // Indexer assignment means a repeated JSON name keeps the last value. For a
            // data-series type, the stored value is treated as a series full name and replaced by
            // the resolved series Identity.
            foreach (var parameter in Parameters)
                result[parameter.Metadata.JsonPropertyName] = parameter.Metadata.ValueType.IsApiDataSeries() ? GetSeriesByNameOrDefault(dataManager, parameter).Identity : parameter.Value;
            return result;
        }

        private NumericDataSeries GetSeriesByNameOrDefault(IMainThreadDataManager dataManager, Parameter parameter)
        {
            var name = parameter.Value.ToString();
            // A name the data manager does not know falls back to its Close series instead of
            // yielding null.
            return dataManager.GetSeriesByFullName(name) ?? dataManager.Close;
        }

        /// <summary>
        ///     Задать значение параметров
        /// </summary>
        public void SetParameterValues([NotNull] Dictionary<string, object> parameterValues)
        {
            foreach (var (key, value) in parameterValues)
            {
                // Keys without a matching parameter are skipped, and SingleOrDefault throws if two
                // parameters share the JSON name.
                var parameter = Parameters.SingleOrDefault(p => p.Metadata.JsonPropertyName == key);
                if (parameter != null)
                {
                    var parameterValue = Convert(value, parameter.Metadata.ValueType);
                    parameter.Value = parameterValue;
                }
            }
        }

        private object Convert(object value, Type type)
        {
            if (value is string sValue)
            {
                if (type == typeof(TimeSpan?) || type == typeof(TimeSpan))
                    return TimeSpan.Parse(sValue);
                if (type.IsEnum)
                    return Enum.Parse(type, sValue);
                if (type == typeof(Guid))
                    return Guid.Parse(sValue);
            }

            if (value is long lValue)
            {
                if (type == typeof(long?))
                    return lValue;
                // The checked cast throws OverflowException outside 0..255, e.g. for 300.
                if (type == typeof(byte))
                    return checked((byte)lValue);
                // Any other target type gets an int when the value fits, e.g. 14L becomes 14; a
                // value outside int range falls through unchanged.
                if (lValue is >= int.MinValue and <= int.MaxValue)
                    return (int)lValue;
            }

            if (value is decimal dValue)
            {
                // double and double? targets get the same conversion, e.g. 2.5m becomes 2.5.
                if (type == typeof(double))
                    return (double)dValue;
                if (type == typeof(double?))
                    return (double)dValue;
            }

            return value;
        }

        /// <summary>
        /// Параметры считываются из метаданных индикатора, но значения сохраняются
        /// </summary>
        public void ReloadParameters()
        {
            var oldParameters = Parameters;
            // A fresh list with defaults. Old values are copied only where PropertyName and
            // ValueType both still match, so a parameter whose type changed resets to its default
            // and a removed one is dropped.
            Parameters = _indicatorMetadata.Parameters.Select(parameterMetadata => new Parameter(parameterMetadata, parameterMetadata.DefaultValue)).ToList();
            foreach (var oldParameter in oldParameters)
            {
                var parameter = Parameters.FirstOrDefault(p => p.Metadata.PropertyName == oldParameter.Metadata.PropertyName);
                if (parameter != null && parameter.Metadata.ValueType == oldParameter.Metadata.ValueType)
                {
                    parameter.Value = oldParameter.Value;
                }
            }
        }

        /// <summary>
        /// Проверяет, есть ли различия в параметрах
        /// </summary>
        public bool AreParametersSame([NotNull] Dictionary<string, object> parameterValues)
        {
            // With equal counts and every key found, the incoming keys cover each parameter
            // exactly once.
            if (parameterValues.Count != Parameters.Count)
                return false;

            foreach (var (key, value) in parameterValues)
            {
                var parameter = Parameters.SingleOrDefault(p => p.Metadata.JsonPropertyName == key);
                // Incoming values are compared without going through Convert, so a boxed 5L
                // against a stored int 5 counts as different.
                if (parameter == null || !IsParameterSame(parameter.Value, value))
                    return false;
            }

            return true;
        }

        private static bool IsParameterSame(object parameterValue, object value)
        {
            // Two nulls match and a single null never does; otherwise the incoming value's Equals
            // decides.
            if (value == null && parameterValue == null)
                return true;
            return value != null && value.Equals(parameterValue);
        }
    }
}
