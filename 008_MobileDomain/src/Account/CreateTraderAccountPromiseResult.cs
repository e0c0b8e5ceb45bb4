/*
 * Carries the outcome of creating a trader account. A success holds the auth token and the new
 * account with no error, while a failure holds only the error. Instances come only from the two
 * static factories.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;

namespace Mobile.Domain.Account
{
    public class CreateTraderAccountPromiseResult : ServerResult
    {
        private CreateTraderAccountPromiseResult(string authToken, ICIdTraderAccount cIdTraderAccount) : base(true, null)
        {
            AuthToken = authToken;
            ICIdTraderAccount = cIdTraderAccount;
        }

        /// <summary>
        /// A failed result leaves AuthToken and ICIdTraderAccount null.
        /// </summary>
        private CreateTraderAccountPromiseResult(Error error) : base(false, error) { }

        public string AuthToken { get; }
        public ICIdTraderAccount ICIdTraderAccount { get; }

        public static CreateTraderAccountPromiseResult SuccessResult(string authToken, ICIdTraderAccount cIdTraderAccount)
        {
            return new CreateTraderAccountPromiseResult(authToken, cIdTraderAccount);
        }

        public static CreateTraderAccountPromiseResult Fail(Error error)
        {
            return new CreateTraderAccountPromiseResult(error);
        }
    }
}
