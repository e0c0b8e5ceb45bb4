/*
 * Caches spark chart points by symbol name. Points are written from any sequence and read back as
 * a double array.
 */
using System.Collections.Generic;

namespace Mobile.ViewModels.Persistence
{
    public interface ISparkChartsCachedDataStorage
    {
        double[] GetSparkChartPoints(string symbolName);
        void SetSparkChartPoints(string symbolName, IEnumerable<double> points);
    }
}
