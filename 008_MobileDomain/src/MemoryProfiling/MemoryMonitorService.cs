using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Mobile.Domain.MemoryProfiling
{
  /// <summary>
  /// Counts live instances of tracked classes: a constructor calls Add, the finalizer calls Remove.
  /// Counts are kept per source file of the caller, so Add and Remove of one class meet under one key.
  /// </summary>
  public static class MemoryMonitorService
  {
    private static readonly object _sync = new object();
    private static readonly Dictionary<string, int> _liveInstances = new Dictionary<string, int>();
    private static readonly ConditionalWeakTable<object, MemoryTrackingObjectInfo> _trackedInstances = new ConditionalWeakTable<object, MemoryTrackingObjectInfo>();
    private static MemorySnapshot _markedSnapshot;

    public static void Add(object instance, [CallerFilePath] string callerFilePath = "")
    {
      if (instance == null)
        return;

      Change(callerFilePath, 1);

      if (MemoryMeasurementConfigurationProvider.Instance.IsEnabled)
        Track(instance);
    }

    /// <summary>
    /// Live tracked instances per type (those created while measurement was on and not yet collected) and the memory figures now.
    /// </summary>
    public static MemorySnapshot GetCurrentSnapshot()
    {
      List<MemoryTrackingObjectInfo> liveInfos;
      lock (_sync)
        liveInfos = _trackedInstances.Select(pair => pair.Value).ToList();

      var typeSummaries = liveInfos
        .GroupBy(info => info.Type)
        .Select(group => new TypeSummary(
          group.Key,
          group.Count(),
          group.Select(info => info.StackTrace).Where(stackTrace => stackTrace.Length > 0).ToArray()))
        .OrderByDescending(summary => summary.Count)
        .ToArray();

      const long megabyte = 1024 * 1024;
      long totalUsedMemory;
      using (var process = Process.GetCurrentProcess())
        totalUsedMemory = process.WorkingSet64;

      return new MemorySnapshot(
        typeSummaries,
        GC.GetTotalMemory(false) / megabyte,
        totalUsedMemory / megabyte,
        GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / megabyte);
    }

    public static MemorySnapshot GetMarkedSnapshot()
    {
      lock (_sync)
        return _markedSnapshot;
    }

    /// <summary>
    /// Keeps the current snapshot as the one later reports compare with.
    /// </summary>
    public static void MarkMemory()
    {
      var snapshot = GetCurrentSnapshot();
      lock (_sync)
        _markedSnapshot = snapshot;
    }

    private static void Track(object instance)
    {
      var stackTrace = MemoryMeasurementConfigurationProvider.Instance.IsStackTraceCapturingEnabled
        ? MemoryTrackingObjectInfo.StripOwnStackTrace(new StackTrace(1, false).ToString())
        : string.Empty;
      var objectInfo = new MemoryTrackingObjectInfo(instance.GetType(), stackTrace);

      lock (_sync)
      {
        if (!_trackedInstances.TryAdd(instance, objectInfo))
          return;
      }

      MemoryTrafficService.RegisterAllocation(objectInfo);
    }

    public static void Remove([CallerFilePath] string callerFilePath = "")
    {
      Change(callerFilePath, -1);
    }

    private static void Change(string callerFilePath, int delta)
    {
      string key = Path.GetFileNameWithoutExtension(callerFilePath.Replace('\\', '/'));

      lock (_sync)
      {
        _liveInstances.TryGetValue(key, out int count);
        _liveInstances[key] = count + delta;
      }
    }
  }
}
