/*
 * The phone variant has no left-side chart setting: it always reports false and discards every
 * assignment without storing anything.
 */
using Core.Container;

namespace Mobile.Infrastructure.Persistence
{
    [Export(InstanceKind.SingleInstancePerApp, typeof(IShowChartAtTheLeftSidePersistenceService))]
    public class PhoneShowChartAtTheLeftSidePersistenceService : IShowChartAtTheLeftSidePersistenceService
    {
        public bool ShowChartAtTheLeftSide
        {
            get => false;
            set { }
        }
    }
}
