/*
 * Lists operation results 0 to 7; Success aliases Ok (0) and TimeOut aliases Timeout (5).
 */
namespace Mobile.Domain.Connection
{
	public enum OperationResult
	{
		Ok,
		UnknownError,
		ConnectionError,
		AuthenticationFailed,
		NotEnoughRights,
		Timeout,
		InvalidSession,
		Hysteresis,
		Success = Ok,
		TimeOut = Timeout,
	}
}
