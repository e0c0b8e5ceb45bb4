/*
 * Stores and reads per-symbol default order sizes for five order-entry groups, kept as volumes in
 * the injected memento. Each call first picks the group's dictionary and then uses the symbol's
 * Name as the key. Reads turn the stored volume into a quantity with ToQuantity, and writes turn
 * the incoming quantity into a volume with ToVolume, so callers only see quantities. Group None is
 * logged and treated as having nothing to read or write.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Extensions;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Orders.Create.Persistence;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;

[Export(As = typeof(INewOrdersLotPersistenceService))]
public class NewOrdersLotPersistenceService : INewOrdersLotPersistenceService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(NewOrdersLotPersistenceService));
    /// <summary>
    /// The memento's dictionaries are changed in place, so a value saved here is what later reads
    /// return through the same memento instance.
    /// </summary>
    private readonly NewOrdersVolumePersistenceServiceMemento _memento;

    public NewOrdersLotPersistenceService(NewOrdersVolumePersistenceServiceMemento memento)
    {
        _memento = memento;
    }

    public bool TryGetDefaultValueFor(ISymbol symbol, DefaultOrderSizeGroup group, out decimal value)
    {
        Dictionary<string, decimal> dictionary;
        switch (group)
        {
            case DefaultOrderSizeGroup.None:
                // None gets a dev-level error log and a miss rather than an exception, so callers
                // fall back to their own default.
                _logger.DevError("Group None isn't supposed to have a default value");
                value = decimal.MinValue;
                return false;
            case DefaultOrderSizeGroup.Autochartist:
                dictionary = _memento.AutochartistDefaultVolumesPerSymbol;
                break;
            case DefaultOrderSizeGroup.TradingCentral:
                dictionary = _memento.TradingCentralDefaultVolumesPerSymbol;
                break;
            case DefaultOrderSizeGroup.QuickTradePanel:
                dictionary = _memento.QuickTradePanelDefaultVolumesPerSymbol;
                break;
            case DefaultOrderSizeGroup.CreateOrder:
                dictionary = _memento.CreateOrderDefaultVolumesPerSymbol;
                break;
            case DefaultOrderSizeGroup.TwoSizes:
                dictionary = _memento.TwoSizesDefaultVolumesPerSymbol;
                break;
            default:
                // Only enum values outside the six handled cases get here, on the read path as
                // well as the write path.
                throw new ArgumentOutOfRangeException(nameof(group), group, null);
        }

        if (dictionary.TryGetValue(symbol.Name, out var volume))
        {
            value = volume.ToQuantity(symbol);
            return true;
        }

        // On a miss, decimal.MinValue is only a placeholder. The false return is what callers
        // check, as AbstractDefaultSizeService does before it uses its own default.
        value = decimal.MinValue;
        return false;
    }

    public void SetDefaultValue(ISymbol symbol, DefaultOrderSizeGroup group, decimal value)
    {
        Dictionary<string, decimal> dictionary;
        switch (group)
        {
            case DefaultOrderSizeGroup.Autochartist:
                dictionary = _memento.AutochartistDefaultVolumesPerSymbol;
                break;
            case DefaultOrderSizeGroup.TradingCentral:
                dictionary = _memento.TradingCentralDefaultVolumesPerSymbol;
                break;
            case DefaultOrderSizeGroup.QuickTradePanel:
                dictionary = _memento.QuickTradePanelDefaultVolumesPerSymbol;
                break;
            case DefaultOrderSizeGroup.CreateOrder:
                dictionary = _memento.CreateOrderDefaultVolumesPerSymbol;
                break;
            case DefaultOrderSizeGroup.TwoSizes:
                dictionary = _memento.TwoSizesDefaultVolumesPerSymbol;
                break;
            case DefaultOrderSizeGroup.None:
                // Saving for None only logs: nothing is written and nothing is thrown.
                _logger.DevError("Value for group None isn't supposed to be saved as default");
                return;
            default:
                throw new ArgumentOutOfRangeException(nameof(group), group, null);
        }

        // This adds or overwrites the entry, so symbols sharing a Name share one default per group
        // and the latest save wins.
        dictionary[symbol.Name] = value.ToVolume(symbol);
    }
}
