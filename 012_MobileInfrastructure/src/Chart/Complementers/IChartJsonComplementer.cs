/*
 * Declares a void Complement step over a ChartJson plus an integer Order, so several steps can be
 * ranked.
 */
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Infrastructure.Chart.Complementers
{
    public interface IChartJsonComplementer
    {
        int Order { get; }
        void Complement(ChartJson chartJson);
    }
}
