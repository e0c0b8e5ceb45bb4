/*
 * Keeps one default volume per symbol name for each order size group, in dictionaries owned by the
 * injected memento, so saved values last as long as that memento does. Both public methods pick
 * the group's dictionary through VolumesOf, then read or write by symbol name.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;

/// <summary>
/// The stake service's twin for volumes (units): kept as given, in the volume memento that the lot service reads too.
/// Group None has no default: reading finds nothing, saving is dropped.
/// </summary>
[Export(As = typeof(INewOrdersVolumePersistenceService))]
public class NewOrdersVolumePersistenceService : INewOrdersVolumePersistenceService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(NewOrdersVolumePersistenceService));
    private readonly NewOrdersVolumePersistenceServiceMemento _memento;

    public NewOrdersVolumePersistenceService(NewOrdersVolumePersistenceServiceMemento memento)
    {
        _memento = memento;
    }

    public bool TryGetDefaultValueFor(ISymbol symbol, DefaultOrderSizeGroup group, out decimal value)
    {
        // Stays decimal.MinValue when the group has no dictionary. When the dictionary lacks the
        // symbol, TryGetValue sets it to 0 instead. The result is false in both cases.
        value = decimal.MinValue;
        return VolumesOf(group) is { } volumes && volumes.TryGetValue(symbol.Name, out value);
    }

    public void SetDefaultValue(ISymbol symbol, DefaultOrderSizeGroup group, decimal value)
    {
        // An existing entry for the same symbol name is overwritten, so the last saved size wins.
        if (VolumesOf(group) is { } volumes)
            volumes[symbol.Name] = value;
    }

    private Dictionary<string, decimal>? VolumesOf(DefaultOrderSizeGroup group)
    {
        switch (group)
        {
            // Besides returning null, None logs a developer error on every read or write.
            case DefaultOrderSizeGroup.None:
                _logger.DevError("Group None isn't supposed to have a default value");
                return null;
            case DefaultOrderSizeGroup.Autochartist:
                return _memento.AutochartistDefaultVolumesPerSymbol;
            case DefaultOrderSizeGroup.TradingCentral:
                return _memento.TradingCentralDefaultVolumesPerSymbol;
            case DefaultOrderSizeGroup.QuickTradePanel:
                return _memento.QuickTradePanelDefaultVolumesPerSymbol;
            case DefaultOrderSizeGroup.CreateOrder:
                return _memento.CreateOrderDefaultVolumesPerSymbol;
            case DefaultOrderSizeGroup.TwoSizes:
                return _memento.TwoSizesDefaultVolumesPerSymbol;
            // An unlisted group value throws, so a new group needs a case here and a matching
            // memento dictionary.
            default:
                throw new ArgumentOutOfRangeException(nameof(group), group, null);
        }
    }
}
