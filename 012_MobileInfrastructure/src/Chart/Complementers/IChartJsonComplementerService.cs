/*
 * Declares a single void Complement entry point over a ChartJson, with no ordering exposed.
 */
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Infrastructure.Chart.Complementers
{
    public interface IChartJsonComplementerService
    {
        void Complement(ChartJson chartJson);
    }
}
