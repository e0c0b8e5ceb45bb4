/*
 * Three pipeline connection states, from Disconnected (0) through Authenticated (2).
 */
namespace Mobile.Domain.Connection
{
	public enum PipelineConnectionState
	{
		Disconnected,
		Connected,
		Authenticated,
	}
}
