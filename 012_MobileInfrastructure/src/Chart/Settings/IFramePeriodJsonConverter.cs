using Mobile.Domain.ChartFrames;

namespace Mobile.Infrastructure.Chart.Settings
{
    /// <summary>
    /// <see cref="ChartFramePeriod"/> is an enum. It cannot be serialized as json-string. This converter converts this
    /// enumeration to string and back.
    /// </summary>
    public interface IFramePeriodJsonConverter
    {
        /// <summary>
        /// FromJson and ToJson must stay inverse: ToJson followed by FromJson has to give back the
        /// same value.
        /// </summary>
        ChartFramePeriod FromJson(string jsonValue);
        string ToJson(ChartFramePeriod chartFramePeriod);
    }
}
