/*
 * Read-write token string; TokenChanged has no arguments, so handlers read Token.
 */
using System;

namespace Mobile.Infrastructure.Pushes.Token.Holder
{
    public interface IPushTokenPersistenceService
    {
        string Token { get; set; }
        event Action TokenChanged;
    }
}
