/*
 * Wraps the runtime garbage collector calls so callers can force a collection and wait for pending
 * finalizers.
 */
using Core.Container;

namespace Mobile.Infrastructure.Services
{
    [Export(typeof(IGarbageCollectionService))]
    public class GarbageCollectionService : IGarbageCollectionService
    {
        public void CollectGarbage()
        {
            GC.Collect();
        }

        public void WaitForPendingFinalizers()
        {
            GC.WaitForPendingFinalizers();
        }
    }
}
