/*
 * Sort keys for the allocation list: total allocations or remaining count.
 */
namespace Mobile.ViewModels.TestTools.MemoryTraffic;

public enum MemoryTrafficTestToolAllocationsSortingOrder
{
    TotalAllocations,
    Remaining
}
