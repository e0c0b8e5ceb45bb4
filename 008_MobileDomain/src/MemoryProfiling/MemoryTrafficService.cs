/*
 * Keeps process-wide counters of allocations and garbage collections for tracked objects, grouped
 * first by type and then by the stack trace that created them. Callers report each event with a
 * MemoryTrackingObjectInfo. The static dictionary creates a type's AllocationInfo on that type's
 * first allocation, and the AllocationInfo creates a counter pair for a stack trace the first time
 * it is used. Counters change only through interlocked increments, so reports and reads may come
 * from any thread at once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Mobile.Domain.MemoryProfiling
{
  /// <summary>
  /// Counts, per tracked type and per creating stack trace, how many instances were allocated and how many
  /// of them the garbage collector has collected since the start.
  /// </summary>
  public static class MemoryTrafficService
  {
    private static readonly ConcurrentDictionary<Type, AllocationInfo> _allocations = new ConcurrentDictionary<Type, AllocationInfo>();

    public static IReadOnlyDictionary<Type, AllocationInfo> Allocations => _allocations;

    public static void RegisterAllocation(MemoryTrackingObjectInfo objectInfo)
    {
      _allocations.GetOrAdd(objectInfo.Type, type => new AllocationInfo(type))
        .GetCollections(objectInfo.StackTrace)
        .AddAllocation();
    }

    public static void RegisterCollection(MemoryTrackingObjectInfo objectInfo)
    {
      // A collection reported for a type that never had an allocation registered is ignored and
      // creates no entry.
      if (_allocations.TryGetValue(objectInfo.Type, out var allocationInfo))
        allocationInfo.GetCollections(objectInfo.StackTrace).AddCollection();
    }

    public sealed class AllocationInfo
    {
      private readonly ConcurrentDictionary<string, AllocationsCollections> _allocationsByStackTrace = new ConcurrentDictionary<string, AllocationsCollections>();

      public AllocationInfo(Type type)
      {
        Type = type;
      }

      public Type Type { get; }

      public IReadOnlyDictionary<string, AllocationsCollections> AllocationsByStackTrace => _allocationsByStackTrace;

      /// <summary>
      /// Sums over a live concurrent dictionary, so the total may miss increments made while the
      /// sum runs.
      /// </summary>
      public int GetTotalAllocations() => _allocationsByStackTrace.Values.Sum(collections => collections.AllocationsCount);

      public int GetTotalCollections() => _allocationsByStackTrace.Values.Sum(collections => collections.CollectionsCount);

      internal AllocationsCollections GetCollections(string stackTrace)
      {
        // A null stack trace is counted under the empty-string key, because ConcurrentDictionary
        // rejects null keys.
        return _allocationsByStackTrace.GetOrAdd(stackTrace ?? string.Empty, _ => new AllocationsCollections());
      }
    }

    public sealed class AllocationsCollections
    {
      private int _allocationsCount;
      private int _collectionsCount;

      public int AllocationsCount => Volatile.Read(ref _allocationsCount);

      public int CollectionsCount => Volatile.Read(ref _collectionsCount);

      /// <summary>
      /// Allocated minus collected: 10 allocations and 7 collections leave 3. The two values are
      /// read separately, so under concurrent updates the result is a momentary figure.
      /// </summary>
      public int RemainingCount => AllocationsCount - CollectionsCount;

      internal void AddAllocation() => Interlocked.Increment(ref _allocationsCount);

      internal void AddCollection() => Interlocked.Increment(ref _collectionsCount);
    }
  }
}
