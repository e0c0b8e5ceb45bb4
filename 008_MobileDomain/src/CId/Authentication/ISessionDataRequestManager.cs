/*
 * Tracks the identity and CServer session ids and sends session data requests over a supplied
 * sender, in unauthenticated, authenticated and drop forms.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Connection;
using Mobile.Domain.Performance.Trackers;

namespace Mobile.Domain.CId.Authentication;

public interface ISessionDataRequestManager
{
    bool IsUnauthRequestResponseGotForCurrentCidSession { get; }

    event Action UnauthSessionDataRequestCompleted;

    void ClearCidSessionId();

    void UpdateCServerSessionIdIfNeeded();

    void ClearCServerSessionId();

    /// <summary>
    /// Only the unauthenticated request returns a Task and takes a cancellation token; the other
    /// sends return nothing.
    /// </summary>
    Task SendUnauthCidSessionDataRequest(IRequestSender connection, IPublicCancellationToken cancellationToken);

    void SendAuthCidSessionDataRequest(IRequestSender connection);

    void SendCidDropSessionDataRequest(IRequestSender connection);

    void SendSessionDataRequest(IRequestSender connection, ITechDataProvider techDataProvider);
}
