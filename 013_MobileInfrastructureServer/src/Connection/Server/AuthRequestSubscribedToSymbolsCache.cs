using System;
using Core.Container;

namespace Mobile.Infrastructure.Server.Connection.Server;

/// <summary>
/// Holds the symbol ids sent in the trader auth request for spot subscription, until the auth
/// response confirms them. The spot-quote client reads and clears it when the response arrives.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAuthRequestSubscribedToSymbolsCache))]
public sealed class AuthRequestSubscribedToSymbolsCache : IAuthRequestSubscribedToSymbolsCache
{
    private readonly object _sync = new();
    private long[] _symbols = Array.Empty<long>();

    public long[] Symbols
    {
        get
        {
            lock (_sync)
            {
                return _symbols;
            }
        }
    }

    public bool HasSymbols
    {
        get
        {
            lock (_sync)
            {
                return _symbols.Length != 0;
            }
        }
    }

    public void SetCache(long[] symbols)
    {
        lock (_sync)
        {
            _symbols = symbols == null ? Array.Empty<long>() : (long[])symbols.Clone();
        }
    }

    public void ClearCache()
    {
        lock (_sync)
        {
            _symbols = Array.Empty<long>();
        }
    }
}
