/*
 * Declares asynchronous load, save and delete of charts by name, with no cancellation token. The
 * two SaveChart overloads take either a ChartJson object or raw JSON text.
 */
using System.Threading.Tasks;
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Infrastructure.Chart
{
    public interface IChartsPersistenceService
    {
        Task<ChartJson> LoadChart(string name);
        Task SaveChart(string name, ChartJson chartJson);
        Task SaveChart(string name, string jsonText);
        Task DeleteChart(string name);
    }
}
