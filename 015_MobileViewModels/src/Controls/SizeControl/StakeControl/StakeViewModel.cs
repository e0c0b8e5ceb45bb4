/*
 * Stake-specific view model on top of AbstractSizeViewModel: it reports the Stake size kind, reads
 * stake constraints from the symbol and builds sizes directly from stake amounts. When stake
 * constraints change, the current size resets to the default value, and Dispose detaches that
 * handler before base disposal.
 */
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Controls.SizeControl.PredefinedSizes;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.SizeControl.StakeControl;

public sealed partial class StakeViewModel : AbstractSizeViewModel, IStakeViewModel
{
    private readonly ICalculatedField<string> _labelCalculatedField;
    private readonly ISymbolNameTranslatorService _symbolNameTranslatorService;

    public override string Label => _labelCalculatedField.Value;

    /// <summary>
    /// Rebuilds Size from DefaultValue instead of keeping the old value, so a value that is invalid
    /// under the new constraints is not carried over.
    /// </summary>
    private void OnStakeConstraintsChanged()
    {
        Size = CreateNewSize(DefaultValue, SymbolContext.Value);
    }

    protected override UISizeKind GetUISizeKind()
    {
        return UISizeKind.Stake;
    }

    protected override ISizeConstraints GetConstraints(ISymbol symbolModel)
    {
        return symbolModel.StakeConstraints;
    }

    /// <summary>
    /// The symbol argument is ignored because a stake Size needs no lot size, unlike the units view
    /// model.
    /// </summary>
    protected override Size CreateNewSize(decimal newValue, ISymbol symbolMode)
    {
        return Size.FromStake(newValue);
    }

    /// <summary>
    /// Detaches before base.Dispose, while the observer from the base class is still reachable.
    /// </summary>
    public override void Dispose()
    {
        SymbolContextSizeConstraintsObserver.StakesChanged -= OnStakeConstraintsChanged;
        base.Dispose();
    }
}
