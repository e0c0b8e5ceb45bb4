/*
 * Lists connection failure results; Unknown is 3, not 0, and DepositCurrencyIsInvalid aliases
 * DepositCurrencyInvalid (5).
 */
namespace Mobile.Domain.Connection
{
	public enum ConnectionFailedResult
	{
		AuthenticationFailed,
		ConnectionFailed,
		AccountDisabled,
		Unknown,
		AccountNotFound,
		DepositCurrencyInvalid,
		DepositCurrencyIsInvalid = DepositCurrencyInvalid
	}
}
