/*
 * Base type whose RaiseDownloadList method raises the DownloadListRequired event to its
 * subscribers.
 */
using Core.Tools.Extensions;

namespace Mobile.Domain.Connection.NewBPA;

public abstract class BestProxyEventSource : IBestProxyEventSource
{
    public event Action? DownloadListRequired;

    public void RaiseDownloadList()
    {
        DownloadListRequired.Raise();
    }
}
