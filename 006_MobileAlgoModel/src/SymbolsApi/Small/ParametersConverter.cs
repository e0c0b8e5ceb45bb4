using System.Collections.Generic;
using Mobile.AlgoModel.MarketApi;
using Mobile.AlgoModel.Metadata;
using Mobile.Indicators.Internals;

namespace Mobile.AlgoModel.SymbolsApi.Small
{
	/// <summary>
	/// Turns the parameter values sent for an indicator (keyed by JSON name, series given by their
	/// identity) into the values its properties take (keyed by property name). A series identity
	/// becomes the series of that identity on the chart source; a series of another indicator is
	/// asked for first. A parameter without a value gets its default.
	/// </summary>
	public static class ParametersConverter
	{
		public static Dictionary<string, object> ConvertParameters(IIndicatorMetadata metadata,
			IDictionary<string, object> parameterValues,
			ISmallChartSource chartSource)
		{
			var result = new Dictionary<string, object>();

			foreach (var parameter in metadata.Parameters)
			{
				if (!parameterValues.TryGetValue(parameter.JsonPropertyName, out var value))
				{
					value = parameter.DefaultValue;
				}

				if (typeof(DataSeries).IsAssignableFrom(parameter.ValueType) && value is string identity)
				{
					chartSource.RegisterIncomingIndicatorSeries(identity);
					value = chartSource.GetDataSeriesByIdentity(identity);
				}

				result[parameter.PropertyName] = value;
			}

			return result;
		}
	}
}
