/*
 * Exposes one read-write boolean flag for placing the chart on the left.
 */
namespace Mobile.Infrastructure.Persistence
{
    public interface IShowChartAtTheLeftSidePersistenceService
    {
        bool ShowChartAtTheLeftSide { get; set; }
    }
}
