using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.Domain.TestInstrumentation;

/// <summary>
/// Base of objects whose lifetime is watched for leaks: each instance is remembered through a weak
/// reference, so GetAliveInstanceCounts tells how many of each type are still reachable.
/// </summary>
public abstract class MemoryTrackingObject
{
    private static readonly object Sync = new();
    private static readonly List<WeakReference<MemoryTrackingObject>> Instances = new();

    protected MemoryTrackingObject()
    {
        lock (Sync)
        {
            // Dead references are dropped whenever the list doubles, keeping registration cheap.
            if (Instances.Count > 0 && (Instances.Count & (Instances.Count - 1)) == 0)
            {
                Instances.RemoveAll(reference => !reference.TryGetTarget(out _));
            }

            Instances.Add(new WeakReference<MemoryTrackingObject>(this));
        }
    }

    public static IReadOnlyDictionary<string, int> GetAliveInstanceCounts()
    {
        lock (Sync)
        {
            return Instances
                .Select(reference => reference.TryGetTarget(out var target) ? target : null)
                .Where(target => target != null)
                .GroupBy(target => target.GetType().FullName)
                .ToDictionary(group => group.Key, group => group.Count());
        }
    }
}
