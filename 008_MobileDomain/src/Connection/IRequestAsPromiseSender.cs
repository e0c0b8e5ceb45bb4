/*
 * Sends a request as a promise; the nullable cancellation token defaults to null.
 */
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Connection {
	public interface IRequestAsPromiseSender {
		IPromise<PromiseResultWithResponse> SendRequestAsPromise(object request, CancellationToken? cancellationToken = default);
	}
}
