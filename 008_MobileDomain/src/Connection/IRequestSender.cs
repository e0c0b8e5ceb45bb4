/*
 * Sends a request, or an external one with a given message id.
 */
namespace Mobile.Domain.Connection {
	public interface IRequestSender {
		IServerRequest SendRequest(object request);
		IServerRequest SendExternalRequest(object request, string clientMessageId);
	}
}
