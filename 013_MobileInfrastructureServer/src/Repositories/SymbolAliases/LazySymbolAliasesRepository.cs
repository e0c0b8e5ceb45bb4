/*
 * Holds the symbol alias list received from the server and reports whether it is loaded. The
 * constructor subscribes to the communicator's readiness changes and to alias list responses. A
 * request is sent only through the lazy sender, when LoadSymbolAliasesIfNeeded is called. Each
 * response replaces Items and marks the repository ready, while losing the server connection marks
 * it unready without clearing Items. Dispose removes both subscriptions and disposes the sender.
 */
using System.Linq;
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Aliases;
using Mobile.Infrastructure.Server.Repositories.Lazy;

namespace Mobile.Infrastructure.Server.Repositories.SymbolAliases;

[Export(typeof(ILazySymbolAliasesRepository))]
public class LazySymbolAliasesRepository : ReadyStatusProviderBase, ILazySymbolAliasesRepository
{
    private readonly ILazyRepositoryRequestSender _lazyRequestSender;
    private readonly IServerCommunicator _serverCommunicator;

    public IEnumerable<SymbolAlias> Items { get; private set; } = Array.Empty<SymbolAlias>();

    public LazySymbolAliasesRepository(IServerCommunicator serverCommunicator, ILazyRepositoryRequestSenderFactory lazyRepositoryRequestSenderFactory)
    {
        _serverCommunicator = serverCommunicator;
        // The factory receives a function that builds a fresh alias list request each time one is
        // sent.
        _lazyRequestSender = lazyRepositoryRequestSenderFactory.Create(() => new ProtoSymbolAliasListReq());
        _serverCommunicator.IsReadyChanged += OnCommunicatorIsReadyChanged;
        _serverCommunicator.RegisterCallback<ProtoSymbolAliasListRes>(OnSymbolAliasListReceived);
    }

    public void LoadSymbolAliasesIfNeeded()
    {
        _lazyRequestSender?.SendRequestIfNeeded();
    }

    private void OnSymbolAliasListReceived(ProtoSymbolAliasListRes symbolAliasListRes, string arg2)
    {
        // Each response replaces the whole list; earlier aliases are not merged in.
        Items = symbolAliasListRes.SymbolAlias.Select(ToDomain).ToArray();

        IsReady = true;
    }

    private static SymbolAlias ToDomain(ProtoSymbolAlias protoSymbolAlias)
    {
        // The ShouldSerialize checks tell whether an optional alias is set; unset ones become null
        // rather than the field's default value.
        return new SymbolAlias(protoSymbolAlias.Name,
                               protoSymbolAlias.ShouldSerializeAutochartistAlias() ? protoSymbolAlias.AutochartistAlias : null,
                               protoSymbolAlias.ShouldSerializeTradingCentralAlias() ? protoSymbolAlias.TradingCentralAlias : null);
    }

    private void OnCommunicatorIsReadyChanged()
    {
        if (!_serverCommunicator.IsReady)
        {
            IsReady = false;
        }
    }

    #region IDisposable

    public void Dispose()
    {
        _serverCommunicator.IsReadyChanged -= OnCommunicatorIsReadyChanged;
        _serverCommunicator.UnregisterCallback<ProtoSymbolAliasListRes>(OnSymbolAliasListReceived);
        _lazyRequestSender?.Dispose();
    }
    #endregion
}
