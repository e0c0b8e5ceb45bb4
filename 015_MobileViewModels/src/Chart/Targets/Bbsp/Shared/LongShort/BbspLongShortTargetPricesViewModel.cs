/*
 * Shows the prices of a long or short Bbsp target as display strings: entry, target, alternative
 * target, confirmation level, maximum and minimum target, and pivot. Each is a calculated field
 * that reads one value of the current target data and formats it with the current symbol's digits,
 * or shows "-" when the value is absent. Any change in the target context or the symbol context
 * refreshes all seven fields, since the strings depend on both the target data and the symbol's
 * formatting. Dispose removes the four handlers added in the constructor.
 */
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Targets.Common.Context;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Shared.LongShort;

[Export(typeof(IBbspLongShortTargetPricesViewModel), Kind = InstanceKind.FactoryMethod)]
public class BbspLongShortTargetPricesViewModel : ViewModel, IBbspLongShortTargetPricesViewModel
{
    private readonly ICalculatedField<string> _alternativeTargetPriceField;
    private readonly ICalculatedField<string> _confirmationPriceField;
    private readonly ICalculatedField<string> _entryPriceField;
    private readonly ICalculatedField<string> _maxTargetPriceField;
    private readonly ICalculatedField<string> _minTargetPriceField;
    private readonly ICalculatedField<string> _pivotPriceField;
    private readonly ICalculatedField<string> _targetPriceField;

    public BbspLongShortTargetPricesViewModel(ITargetContext<IBbspTarget> targetContext, ISymbolContext symbolContext)
    {
        _targetContext = targetContext;
        _symbolContext = symbolContext;

        // Each field binds a property name to a calculation; the property getters only return the
        // stored value.
        _entryPriceField = this.CreateCalculatedField(nameof(EntryPrice), CalculateEntryPrice);
        _targetPriceField = this.CreateCalculatedField(nameof(TargetPrice), CalculateTargetPrice);

        _alternativeTargetPriceField = this.CreateCalculatedField(nameof(AlternativeTargetPrice), CalculateAlternativeTargetPrice);
        _confirmationPriceField = this.CreateCalculatedField(nameof(ConfirmationPrice), CalculateConfirmationLevelPrice);

        _maxTargetPriceField = this.CreateCalculatedField(nameof(MaxTargetPrice), CalculateMaxTargetPrice);
        _minTargetPriceField = this.CreateCalculatedField(nameof(MinTargetPrice), CalculateMinTargetPrice);

        _pivotPriceField = this.CreateCalculatedField(nameof(PivotPrice), CalculatePivotPrice);

        _targetContext.TargetChanged += UpdatedData;
        _targetContext.TargetUpdated += UpdatedData;

        _symbolContext.ValueChanged += UpdatedData;
        _symbolContext.Updated += UpdatedData;
    }


    /// <summary>
    /// Both are read at calculation time, so each refresh uses whatever target and symbol the
    /// contexts hold at that moment.
    /// </summary>
    private IBbspTarget Target => _targetContext.Target;
    private ISymbol Symbol => _symbolContext.Value;

    private readonly ITargetContext<IBbspTarget> _targetContext;
    private readonly ISymbolContext _symbolContext;

    public string EntryPrice => _entryPriceField.Value;

    public string TargetPrice => _targetPriceField.Value;
    public string MaxTargetPrice => _maxTargetPriceField.Value;
    public string MinTargetPrice => _minTargetPriceField.Value;
    public string AlternativeTargetPrice => _alternativeTargetPriceField.Value;


    public string ConfirmationPrice => _confirmationPriceField.Value;

    public string PivotPrice => _pivotPriceField.Value;


    /// <summary>
    /// Each calculation null-propagates through Target and Data, so a missing target yields "-" for
    /// every price.
    /// </summary>
    private string CalculatePivotPrice() => FormatPrice(Target?.Data?.Pivot);
    private string CalculateMinTargetPrice() => FormatPrice(Target?.Data?.TargetMin);
    private string CalculateMaxTargetPrice() => FormatPrice(Target?.Data?.TargetMax);
    private string CalculateConfirmationLevelPrice() => FormatPrice(Target?.Data?.ConfirmationLevel);
    private string CalculateAlternativeTargetPrice() => FormatPrice(Target?.Data?.TargetAlt);
    private string CalculateTargetPrice() => FormatPrice(Target?.Data?.Target);
    private string CalculateEntryPrice() => FormatPrice(Target?.Data?.Entry);

    /// <summary>
    /// Handles both target events and both symbol events. It refreshes every field because any one
    /// event can change any of the seven strings.
    /// </summary>
    private void UpdatedData()
    {
        _pivotPriceField.Refresh();
        _minTargetPriceField.Refresh();
        _maxTargetPriceField.Refresh();
        _confirmationPriceField.Refresh();
        _alternativeTargetPriceField.Refresh();
        _targetPriceField.Refresh();
        _entryPriceField.Refresh();
    }
    
    private string FormatPrice(decimal? price)
    {
        // For example, a pivot of 1.2345m goes to the symbol's FormatPrice, while a null TargetAlt
        // returns "-" without touching Symbol. Symbol is therefore needed only when a price
        // exists.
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
        // Must mirror the constructor subscriptions so that the disposed object no longer receives
        // context events.
        _targetContext.TargetChanged -= UpdatedData;
        _targetContext.TargetUpdated -= UpdatedData;

        _symbolContext.ValueChanged -= UpdatedData;
        _symbolContext.Updated -= UpdatedData;
        
        base.Dispose();
    }
}
