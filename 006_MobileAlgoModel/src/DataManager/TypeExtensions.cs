using System;

namespace Mobile.AlgoModel.DataManager
{
    public static class TypeExtensions
    {
        /// <summary>
        /// Whether values of the type are series of the indicator API (Source parameters and
        /// outputs), which are passed by identity rather than by value.
        /// </summary>
        public static bool IsApiDataSeries(this Type type)
        {
            return type != null && typeof(Mobile.Indicators.Internals.DataSeries).IsAssignableFrom(type);
        }
    }
}
