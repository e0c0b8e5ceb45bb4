/*
 * Holds one OAuth token in memory, exported to the container as IOAuthTokenStorage. Set overwrites
 * the token, and Clear resets it to null.
 */
using Core.Container;

namespace Mobile.Domain.CId.Authentication
{
    [Export(default(InstanceKind), typeof(IOAuthTokenStorage))]
    public class OAuthTokenStorage : IOAuthTokenStorage
    {
        public string Token { get; private set; }

        public void Set(string token)
        {
            Token = token;
        }

        public void Clear()
        {
            Token = default;
        }
    }
}
