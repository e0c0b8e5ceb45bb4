/*
 * Shows the support and resistance prices of a neutral Bbsp target, three of each, as display
 * strings. Each property is backed by a calculated field whose lambda reads one value from the
 * current target data. It formats that value with the current symbol's digits, or returns "-" when
 * the value or the target is missing. Target changes, target updates, symbol changes and symbol
 * updates all refresh all six fields, and Dispose removes those four handlers.
 */
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Targets.Common.Context;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Shared.Neutral;

[Export(typeof(IBbspNeutralTargetPricesViewModel), Kind = InstanceKind.FactoryMethod)]
public class BbspNeutralTargetPricesViewModel : ViewModel, IBbspNeutralTargetPricesViewModel
{
    private readonly ICalculatedField<string> _resist2PriceField;
    private readonly ICalculatedField<string> _resist3PriceField;
    private readonly ICalculatedField<string> _resistPriceField;
    private readonly ICalculatedField<string> _support2PriceField;
    private readonly ICalculatedField<string> _support3PriceField;
    private readonly ICalculatedField<string> _supportPriceField;
    private readonly ISymbolContext _symbolContext;
    private readonly ITargetContext<IBbspTarget> _targetContext;

    public BbspNeutralTargetPricesViewModel(ITargetContext<IBbspTarget> targetContext, ISymbolContext symbolContext)
    {
        _targetContext = targetContext;
        _symbolContext = symbolContext;

        // The lambdas null-propagate through Target and Data, so with no target every property
        // shows "-".
        _resistPriceField = this.CreateCalculatedField(nameof(ResistPrice), () => FormatPrice(Target?.Data?.Resist));
        _resist2PriceField = this.CreateCalculatedField(nameof(Resist2Price), () => FormatPrice(Target?.Data?.Resist2));
        _resist3PriceField = this.CreateCalculatedField(nameof(Resist3Price), () => FormatPrice(Target?.Data?.Resist3));
        _supportPriceField = this.CreateCalculatedField(nameof(SupportPrice), () => FormatPrice(Target?.Data?.Support));
        _support2PriceField = this.CreateCalculatedField(nameof(Support2Price), () => FormatPrice(Target?.Data?.Support2));
        _support3PriceField = this.CreateCalculatedField(nameof(Support3Price), () => FormatPrice(Target?.Data?.Support3));

        _targetContext.TargetChanged += UpdatedData;
        _targetContext.TargetUpdated += UpdatedData;

        _symbolContext.ValueChanged += UpdatedData;
        _symbolContext.Updated += UpdatedData;
    }

    /// <summary>
    /// Both are read when a field calculates, so each refresh uses whatever target and symbol the
    /// contexts hold at that moment.
    /// </summary>
    private IBbspTarget Target => _targetContext.Target;
    private ISymbol Symbol => _symbolContext.Value;

    public string ResistPrice => _resistPriceField.Value;

    public string Resist2Price => _resist2PriceField.Value;

    public string Resist3Price => _resist3PriceField.Value;

    public string SupportPrice => _supportPriceField.Value;

    public string Support2Price => _support2PriceField.Value;

    public string Support3Price => _support3PriceField.Value;

    /// <summary>
    /// All six fields are refreshed on every event: a symbol change alters the formatting of every
    /// price, and a target change can alter any value.
    /// </summary>
    private void UpdatedData()
    {
        _resistPriceField.Refresh();
        _resist2PriceField.Refresh();
        _resist3PriceField.Refresh();
        _supportPriceField.Refresh();
        _support2PriceField.Refresh();
        _support3PriceField.Refresh();
    }

    private string FormatPrice(decimal? price)
    {
        // Symbol is read only when a price exists. For example, a null Support2 returns "-", while
        // a Support of 0.98765m is formatted by the symbol's DigitsInfo.
        if (price != null)
        {
            return Symbol.DigitsInfo.FormatPrice(price.Value);
        }
        else
        {
            return "-";
        }
    }

    public override void Dispose()
    {
        // Mirrors the constructor subscriptions so that no handler outlives the view model.
        _targetContext.TargetChanged -= UpdatedData;
        _targetContext.TargetUpdated -= UpdatedData;

        _symbolContext.ValueChanged -= UpdatedData;
        _symbolContext.Updated -= UpdatedData;

        base.Dispose();
    }
}
