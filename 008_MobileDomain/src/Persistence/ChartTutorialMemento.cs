/*
 * Persisted root state with one flag recording whether the chart tutorial was shown.
 */
namespace Mobile.Domain.Persistence
{
    public class ChartTutorialMemento : IRootMemento, IStorableMemento
    {
        public bool IsShown { get; set; }
    }
}
