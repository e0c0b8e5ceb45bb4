/*
 * Promise result for an authentication attempt: success carries the trader account, failure
 * carries a ConnectionFailedResult reason. The shared static instances cover the fixed failure
 * reasons, so callers can reuse them instead of creating new ones.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Connection
{
    public class AuthenticationActionResult : PromiseResult
    {
        public static readonly AuthenticationActionResult AuthenticationFailed =
            new(ConnectionFailedResult.AuthenticationFailed);

        public static readonly AuthenticationActionResult AccountNotFound =
            new(ConnectionFailedResult.AccountNotFound);

        public static readonly AuthenticationActionResult Unknown =
            new(ConnectionFailedResult.Unknown);

        public static readonly AuthenticationActionResult DepositCurrencyInvalid =
            new(ConnectionFailedResult.DepositCurrencyInvalid);

        /// <summary>
        /// Success case; ConnectionFailedResult is set to Unknown only to fill the field, so
        /// callers must check Succeed before reading it.
        /// </summary>
        public AuthenticationActionResult(ICIdTraderAccount cIdTraderAccount)
            : this(true, cIdTraderAccount, ConnectionFailedResult.Unknown)
        {
        }

        /// <summary>
        /// Failure case; TraderAccount is left null.
        /// </summary>
        public AuthenticationActionResult(ConnectionFailedResult authenticationResult)
            : this(false, null, authenticationResult)
        {
        }

        /// <summary>
        /// Both public constructors funnel through here, passing the success flag to the
        /// PromiseResult base.
        /// </summary>
        private AuthenticationActionResult(bool succeed, ICIdTraderAccount traderAccount,
            ConnectionFailedResult authenticationResult) : base(succeed)
        {
            TraderAccount = traderAccount;
            ConnectionFailedResult = authenticationResult;
        }

        public ICIdTraderAccount TraderAccount { get; }

        public ConnectionFailedResult ConnectionFailedResult { get; }
    }
}
