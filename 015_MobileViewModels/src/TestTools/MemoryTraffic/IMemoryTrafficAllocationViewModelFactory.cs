/*
 * Builds a row view model from one MemoryTrafficService.AllocationInfo entry.
 */
using System;
using Mobile.Domain.MemoryProfiling;

namespace Mobile.ViewModels.TestTools.MemoryTraffic;

public interface IMemoryTrafficAllocationViewModelFactory
{
    IMemoryTrafficAllocationViewModel Create(MemoryTrafficService.AllocationInfo allocationInfo);
}
