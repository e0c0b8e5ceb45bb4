/*
 * Disposable provider of the network state that signals when the state changes.
 */
using System;

namespace Mobile.Domain.Network;

public interface INetworkStateProvider : IDisposable
{
    NetworkState NetworkState { get; }
    event Action Changed;
}
