using System.Collections.Generic;
using System.IO;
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

    public static void Add(object instance, [CallerFilePath] string callerFilePath = "")
    {
      if (instance == null)
        return;

      Change(callerFilePath, 1);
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
