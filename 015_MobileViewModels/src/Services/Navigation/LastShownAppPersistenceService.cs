/*
 * Exposes the last shown app kind: writes are stored on the lazily created memento, while reads
 * return AppKind.Trade without consulting it.
 */
using System;
using Core.Container;
using Mobile.Domain.Persistence;
using Mobile.Domain.Services.App;

namespace Mobile.ViewModels.Services.Navigation;

[Export(typeof(ILastShownAppPersistenceService))]
public class LastShownAppPersistenceService : ILastShownAppPersistenceService
{
    /// <summary>
    /// Lazy so the memento is created only on the first write.
    /// </summary>
    private readonly Lazy<LastShownAppMemento> _lastShownAppMemento;

    public LastShownAppPersistenceService(Lazy<LastShownAppMemento> lastShownAppMemento)
    {
        _lastShownAppMemento = lastShownAppMemento;
    }

    public AppKind AppKind
    {
        get => AppKind.Trade;
        set => _lastShownAppMemento.Value.AppKind = value;
    }
}
