/*
 * Builds the header texts of a Bbsp target: a chart-term title, a symbol title showing the target
 * price or direction, and the target date marked UTC+0. Each text is a calculated field tied to
 * its property name. Any change from the target context or the symbol context refreshes all three,
 * and Dispose removes the same four handlers. Derived sheet headers hook in through the virtual
 * OnTargetChanged.
 */
using System.Runtime.CompilerServices;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Signals;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Targets.Common.Context;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Shared;

[Export(typeof(IBbspTargetHeaderViewModel), Kind = InstanceKind.FactoryMethod)]
public class BbspTargetHeaderViewModel : ViewModel, IBbspTargetHeaderViewModel
{
    public const string DateFormat = "{0} (UTC+0)";
    private readonly ICalculatedField<string> _chartTypeField;
    private readonly ICalculatedField<string> _symbolTitleField;
    private readonly ICalculatedField<string> _userDateTimeString;

    public BbspTargetHeaderViewModel(
        ISymbolContext symbolContext,
        ITargetContext<IBbspTarget> targetContext)
    {
        SymbolContext = symbolContext;
        TargetContext = targetContext;

        // Each field pairs a property name with its calculation, and the public properties only
        // read the field's current value.
        _userDateTimeString = this.CreateCalculatedField(nameof(DateTimeString), CalculateUserDateTimeString);
        _chartTypeField = this.CreateCalculatedField(nameof(ChartType), CalculateTitle);
        _symbolTitleField = this.CreateCalculatedField(nameof(SymbolTitle), CalculateSymbolTitle);

        TargetContext.TargetChanged += OnTargetChanged;
        // TargetUpdated calls UpdateTargetData directly, so only TargetChanged goes through the
        // overridable OnTargetChanged.
        TargetContext.TargetUpdated += UpdateTargetData;

        SymbolContext.ValueChanged += UpdateTargetData;
        SymbolContext.Updated += UpdateTargetData;
    }

    protected IBbspTarget Target => TargetContext.Target;
    private ISymbol Symbol => SymbolContext.Value;

    protected readonly ISymbolContext SymbolContext;

    protected readonly ITargetContext<IBbspTarget> TargetContext;

    public string ChartType => _chartTypeField.Value;

    public string SymbolTitle => _symbolTitleField.Value;

    public string DateTimeString => _userDateTimeString.Value;

    private string CalculateSymbolTitle()
    {
        // Long or Short with a target price gives the symbol name and the formatted price. Long or
        // Short without one gives the literal "Target". Any other direction, or no target or data,
        // gives the neutral-direction text. Symbol.Name is read in every branch.
        if (Target?.Data is { Direction: TargetDirection.Long or TargetDirection.Short } data)
        {
            if (data.Target is { } targetPrice)
            {
                return string.Format(LocalizedStrings.MobileStrings.TwoStringsDividedByDash, Symbol.Name, Symbol.DigitsInfo.FormatPrice(targetPrice));
            }

            return string.Format(LocalizedStrings.MobileStrings.TwoStringsDividedByDash, Symbol.Name, "Target");
        }
        else
        {
            return string.Format(LocalizedStrings.MobileStrings.TwoStringsDividedByDash, Symbol.Name, LocalizedStrings.MobileStrings.BbspTarget_NeutralDirection);
        }
    }

    private string CalculateTitle()
    {
        // Only a Day term gives the daily title; a null target or null data falls through to the
        // chart-of-the-day text.
        if (Target?.Data?.Term == TargetTerm.Day)
        {
            return LocalizedStrings.MobileStrings.Chart_Daily;
        }
        else
        {
            return LocalizedStrings.MobileStrings.BbspTarget_ChartOfTheDay;
        }
    }

    private void UpdateTargetData()
    {
        _userDateTimeString.Refresh();
        _chartTypeField.Refresh();
        _symbolTitleField.Refresh();
    }

    private string CalculateUserDateTimeString()
    {
        // string.Format renders a null date as empty, so with no target data the result is "
        // (UTC+0)".
        return string.Format(DateFormat, Target?.Data?.Date);
    }

    protected virtual void OnTargetChanged()
    {
        UpdateTargetData();
    }

    public override void Dispose()
    {
        TargetContext.TargetChanged -= OnTargetChanged;
        TargetContext.TargetUpdated -= UpdateTargetData;

        SymbolContext.ValueChanged -= UpdateTargetData;
        SymbolContext.Updated -= UpdateTargetData;

        base.Dispose();
    }
}
