using System;
using System.Linq;

namespace Mobile.Domain.MemoryProfiling
{
  /// <summary>
  /// Attached to one tracked instance for its lifetime. When the instance is collected this info becomes
  /// unreachable too, and its finalizer counts the collection in <see cref="MemoryTrafficService"/>.
  /// </summary>
  public sealed class MemoryTrackingObjectInfo
  {
    private const string OwnNamespace = "Mobile.Domain.MemoryProfiling.";

    public MemoryTrackingObjectInfo(Type type, string stackTrace)
    {
      Type = type;
      StackTrace = stackTrace ?? string.Empty;
    }

    public Type Type { get; }

    public string StackTrace { get; }

    /// <summary>
    /// Drops the leading frames of the memory monitor itself, so a trace starts at the tracked constructor.
    /// </summary>
    public static string StripOwnStackTrace(string stackTrace)
    {
      if (string.IsNullOrEmpty(stackTrace))
        return stackTrace;

      var lines = stackTrace.Split('\n');
      var ownFrames = lines.TakeWhile(line => line.Contains(OwnNamespace) || line.Trim().Length == 0).Count();

      return string.Join("\n", lines.Skip(ownFrames)).Trim('\r', '\n');
    }

    ~MemoryTrackingObjectInfo()
    {
      MemoryTrafficService.RegisterCollection(this);
    }
  }
}
