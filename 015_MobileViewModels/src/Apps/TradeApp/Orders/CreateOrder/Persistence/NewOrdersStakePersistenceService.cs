/*
 * Stores and reads per-symbol default stakes for five order-entry groups in the injected stake
 * memento, with one dictionary per group keyed by the symbol's Name. Unlike the lot service,
 * values go in and come out unchanged, with no conversion through the symbol. Group None is logged
 * on both paths, giving a miss on read and no write on save. Any value outside the known groups
 * throws.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Orders.Create.Persistence;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;

[Export(As = typeof(INewOrdersStakePersistenceService))]
public class NewOrdersStakePersistenceService : INewOrdersStakePersistenceService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(NewOrdersStakePersistenceService));
    /// <summary>
    /// Its dictionaries are changed in place, so a stake saved here is what later reads return
    /// through the same memento.
    /// </summary>
    private readonly NewOrdersStakePersistenceServiceMemento _memento;

    public NewOrdersStakePersistenceService(NewOrdersStakePersistenceServiceMemento memento)
    {
        _memento = memento;
    }

    public bool TryGetDefaultValueFor(ISymbol symbol, DefaultOrderSizeGroup group, out decimal value)
    {
        Dictionary<string, decimal> dictionary;
        switch (group)
        {
            case DefaultOrderSizeGroup.None:
                _logger.DevError("Group None isn't supposed to have a default value");
                // This is a placeholder only; callers must go by the false return.
                value = decimal.MinValue;
                return false;
            case DefaultOrderSizeGroup.Autochartist:
                dictionary = _memento.AutochartistDefaultStakesPerSymbol;
                break;
            case DefaultOrderSizeGroup.TradingCentral:
                dictionary = _memento.TradingCentralDefaultStakesPerSymbol;
                break;
            case DefaultOrderSizeGroup.QuickTradePanel:
                dictionary = _memento.QuickTradePanelDefaultStakesPerSymbol;
                break;
            case DefaultOrderSizeGroup.CreateOrder:
                dictionary = _memento.CreateOrderDefaultStakesPerSymbol;
                break;
            case DefaultOrderSizeGroup.TwoSizes:
                dictionary = _memento.TwoSizesDefaultStakesPerSymbol;
                break;
            default:
                // Throws for enum values outside the six handled cases, on the read path too.
                throw new ArgumentOutOfRangeException(nameof(group), group, null);
        }

        // Symbols with the same Name share one entry per group.
        if (dictionary.TryGetValue(symbol.Name, out var volume))
        {
            value = volume;
            return true;
        }

        value = decimal.MinValue;
        return false;
    }

    public void SetDefaultValue(ISymbol symbol, DefaultOrderSizeGroup group, decimal value)
    {
        Dictionary<string, decimal> dictionary;
        switch (group)
        {
            case DefaultOrderSizeGroup.Autochartist:
                dictionary = _memento.AutochartistDefaultStakesPerSymbol;
                break;
            case DefaultOrderSizeGroup.TradingCentral:
                dictionary = _memento.TradingCentralDefaultStakesPerSymbol;
                break;
            case DefaultOrderSizeGroup.QuickTradePanel:
                dictionary = _memento.QuickTradePanelDefaultStakesPerSymbol;
                break;
            case DefaultOrderSizeGroup.CreateOrder:
                dictionary = _memento.CreateOrderDefaultStakesPerSymbol;
                break;
            case DefaultOrderSizeGroup.TwoSizes:
                dictionary = _memento.TwoSizesDefaultStakesPerSymbol;
                break;
            case DefaultOrderSizeGroup.None:
                // Saving for None only logs; nothing is written and no exception is raised.
                _logger.DevError("Value for group None isn't supposed to be saved as default");
                return;
            default:
                throw new ArgumentOutOfRangeException(nameof(group), group, null);
        }

        // Adds or overwrites the entry, so the latest save for a symbol and group wins.
        dictionary[symbol.Name] = value;
    }
}
