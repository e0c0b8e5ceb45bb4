using Mobile.Domain.Chart;

namespace Mobile.Infrastructure.Chart.Settings
{
    /// <summary>
    /// <see cref="ChartPlotType"/> is an enum. It cannot be serialized as json-string. This converter converts this
    /// enumeration to string and back.
    /// </summary>
    public interface IChartPlotTypeJsonConverter
    {
        /// <summary>
        /// FromJson and ToJson must stay inverse: ToJson followed by FromJson has to give back the
        /// same value.
        /// </summary>
        ChartPlotType FromJson(string value);
        string ToJson(ChartPlotType value);
    }
}
