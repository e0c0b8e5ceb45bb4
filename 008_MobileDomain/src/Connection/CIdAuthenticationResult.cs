/*
 * Promise result for a CId authentication step: a success flag plus an optional Error, which is
 * null when none is passed.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.Connection
{
    public class CIdAuthenticationResult : IPromiseResult
    {
        public CIdAuthenticationResult(bool succeed, Error error = null)
        {
            Succeed = succeed;
            Error = error;
        }

        public Error Error { get; }

        public bool Succeed { get; }
    }
}
