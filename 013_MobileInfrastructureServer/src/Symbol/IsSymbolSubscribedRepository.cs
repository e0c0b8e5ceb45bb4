using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Symbol;

/// <summary>
/// Remembers which symbols the trading server is sending spot quotes for. The spot-quote client
/// marks ids when the server confirms a subscribe and unmarks them on unsubscribe. A lost trading
/// connection forgets every id, since the server drops the subscriptions of a closed session.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IIsSymbolSubscribedProvider), typeof(IIsSymbolSubscribedChanger))]
public sealed class IsSymbolSubscribedRepository : IIsSymbolSubscribedProvider, IIsSymbolSubscribedChanger, IDisposable
{
    private readonly object _sync = new();
    private readonly HashSet<long> _subscribedSymbolIds = new();
    private readonly IServerCommunicator _serverCommunicator;

    public IsSymbolSubscribedRepository(IServerCommunicator serverCommunicator)
    {
        _serverCommunicator = serverCommunicator;
        _serverCommunicator.IsReadyChanged += OnServerCommunicatorIsReadyChanged;
    }

    public event Action<IEnumerable<long>> Subscribed;

    public bool IsSubscribed(long symbolId)
    {
        lock (_sync)
        {
            return _subscribedSymbolIds.Contains(symbolId);
        }
    }

    public void MarkAsSubscribed(IEnumerable<long> symbolIds)
    {
        long[] ids = symbolIds.ToArray();
        lock (_sync)
        {
            _subscribedSymbolIds.UnionWith(ids);
        }

        if (ids.Length != 0)
        {
            Subscribed.Raise(ids);
        }
    }

    public void MarkAsUnsubscribed(IEnumerable<long> symbolIds)
    {
        lock (_sync)
        {
            _subscribedSymbolIds.ExceptWith(symbolIds);
        }
    }

    private void OnServerCommunicatorIsReadyChanged()
    {
        if (_serverCommunicator.IsReady)
        {
            return;
        }

        lock (_sync)
        {
            _subscribedSymbolIds.Clear();
        }
    }

    public void Dispose()
    {
        _serverCommunicator.IsReadyChanged -= OnServerCommunicatorIsReadyChanged;
    }
}
