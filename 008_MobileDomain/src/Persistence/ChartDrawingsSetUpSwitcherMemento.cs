/*
 * Persisted root state with one flag recording whether an item has been shown.
 */
namespace Mobile.Domain.Persistence
{
    public class ChartDrawingsSetUpSwitcherMemento : IRootMemento, IStorableMemento
    {
        public bool IsShown { get; set; }
    }
}
