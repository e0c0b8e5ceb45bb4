/*
 * Declares a startup entry that takes a deep link and an optional push event defaulting to null,
 * plus an IsStarted flag and a NavigatesEverywhereExceptLoginScreen event.
 */
using System;

namespace Mobile.Infrastructure.Bootstrapper
{
    public interface IApplicationStartupHandler
    {
        bool IsStarted { get; }
        void Start(string deepLink, string pushEvent = null);

        event Action NavigatesEverywhereExceptLoginScreen;
    }
}
