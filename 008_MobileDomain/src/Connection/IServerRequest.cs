/*
 * Carries a client message id and raises Complete with result args, and Success.
 */
namespace Mobile.Domain.Connection
{
	public interface IServerRequest
	{
		string ClientMessageId { get; }
		event Action<OperationResultArgs> Complete;
		event Action Success;
	}
}
