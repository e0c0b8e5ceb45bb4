/*
 * Listens for batches of critical symbol property updates from the symbol repository. When any
 * entry in a batch reports changes, it logs the old names of the changed symbols and asks for one
 * reconnect with reason SymbolRenamed. The handler is attached in the constructor and removed in
 * Dispose. The reconnection service is resolved lazily on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Reconnect;

[Export(InstanceKind.Singleton, typeof(IReconnectWhenCriticalSymbolPropertiesChangesService))]
public class ReconnectWhenCriticalSymbolPropertiesChangesService : IReconnectWhenCriticalSymbolPropertiesChangesService, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ReconnectWhenCriticalSymbolPropertiesChangesService));

    private readonly Lazy<IReconnectionService> _reconnectionService;
    private readonly ISymbolRepositoryEventSource _symbolRepositoryEventSource;

    public ReconnectWhenCriticalSymbolPropertiesChangesService(ISymbolRepositoryEventSource symbolRepositoryEventSource,
        Lazy<IReconnectionService> reconnectionService)
    {
        _symbolRepositoryEventSource = symbolRepositoryEventSource;
        _reconnectionService = reconnectionService;
        _symbolRepositoryEventSource.CriticalSymbolPropertiesAreChanged += OnCriticalSymbolPropertiesAreChanged;
    }

    /// <summary>
    /// One reconnection for the whole batch, and only when at least one symbol really changed.
    /// </summary>
    private void OnCriticalSymbolPropertiesAreChanged(List<CriticalSymbolPropertiesUpdateState> states)
    {
        // Example: in a batch of three where only the second has HasChanges, one log names that
        // symbol's old name and one reconnect follows; an empty batch or one with no changes does
        // nothing.
        var changed = states.Where(state => state.HasChanges).ToList();
        if (changed.Count == 0)
        {
            return;
        }

        _logger.Info($"Critical properties changed for {string.Join(", ", changed.Select(state => state.OldSymbolName))}; reconnecting");
        // The reason is always SymbolRenamed, whichever critical property changed.
        _reconnectionService.Value.Reconnect(DisconnectReason.SymbolRenamed);
    }

    public void Dispose()
    {
        _symbolRepositoryEventSource.CriticalSymbolPropertiesAreChanged -= OnCriticalSymbolPropertiesAreChanged;
    }
}
