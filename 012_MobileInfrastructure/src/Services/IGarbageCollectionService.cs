/*
 * Two separate garbage collector steps, collecting and waiting for pending finalizers.
 */
namespace Mobile.Infrastructure.Services
{
    public interface IGarbageCollectionService
    {
        void CollectGarbage();
        void WaitForPendingFinalizers();
    }
}
