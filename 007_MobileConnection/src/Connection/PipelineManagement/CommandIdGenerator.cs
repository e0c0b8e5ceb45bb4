using System.Threading;
using Core.Container;

namespace Mobile.Connection.Connection.PipelineManagement;

/// <summary>
/// One counter for the whole app, so ids stay unique across connections and reconnects. The
/// prefix tells ids of this run apart from those of an earlier run still known to the server.
/// </summary>
[Export(typeof(ICommandIdGenerator), InstanceKind.SingleInstancePerApplication)]
public sealed class CommandIdGenerator : ICommandIdGenerator {
    private readonly string _prefix;
    private long _lastId;

    public CommandIdGenerator() {
        _prefix = "cm_" + Environment.TickCount64.ToString("x") + "_";
    }

    public string GetNext() {
        return _prefix + Interlocked.Increment(ref _lastId);
    }
}
