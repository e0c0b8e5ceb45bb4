/*
 * Extends the size editor with a description text built from the current size and symbol. The
 * description is a calculated field that formats the size in its long volume form for the symbol.
 * It returns an empty string while either context has no value, and it is recomputed whenever
 * either context reports a change. Dispose removes both context handlers before the base disposal.
 */
using System;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Controls.SizeControl;
using Mobile.ViewModels.Controls.SizeControl.FakeStakeControl;
using Mobile.ViewModels.Controls.SizeControl.LotsControl;
using Mobile.ViewModels.Controls.SizeControl.StakeControl;
using Mobile.ViewModels.Controls.SizeControl.UnitsControl;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;

/// <summary>
/// The size editor whose description follows the size and the symbol of its contexts.
/// Func&lt;ISizeContext, ISymbolContext, ISizeViewModelWithDescription&gt; creates one per call.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(ISizeViewModelWithDescription))]
public sealed class SizeViewModelWithDescription : SizeViewModel, ISizeViewModelWithDescription
{
    private readonly ICalculatedField<string> _description;
    private readonly ISizeContext _sizeContext;
    private readonly ISymbolContext _symbolContext;

    public SizeViewModelWithDescription(ISizeContext sizeContext,
        ISymbolContext symbolContext,
        Func<ISymbolContext, IUISizeKindValueSource> sizeKindValueSourceFactory,
        IStakeViewModelFactory stakeViewModelFactory,
        IUnitsViewModelFactory unitsViewModelFactory,
        ILotsViewModelFactory lotsViewModelFactory,
        IFakeStakeViewModelFactory fakeStakeViewModelFactory,
        IIsLimitedRiskAccountEagerValueSource isLimitedRiskAccountEagerValueSource,
        IValidationAdapterFactory validationAdapterFactory,
        ISizeFormatter sizeFormatter)
        : base(sizeContext, symbolContext, sizeKindValueSourceFactory, stakeViewModelFactory, unitsViewModelFactory,
            lotsViewModelFactory, fakeStakeViewModelFactory, isLimitedRiskAccountEagerValueSource, validationAdapterFactory)
    {
        _sizeContext = sizeContext;
        _symbolContext = symbolContext;
        // Example: a size set while the symbol context is still empty gives an empty description;
        // the text appears once the symbol arrives and OnContextChanged refreshes the field.
        _description = CalculatedFields.CreateCalculatedField(this, nameof(Description),
            () => _sizeContext.Value is { } size && _symbolContext.Value is { } symbol
                ? sizeFormatter.FormatWithLongVolume(size, symbol)
                : string.Empty);
        _sizeContext.ValueChanged += OnContextChanged;
        _symbolContext.ValueChanged += OnContextChanged;
    }

    public string Description => _description.Value;

    /// <summary>
    /// Refresh recomputes the text from both contexts; the property name passed when the field was
    /// created ties it to Description.
    /// </summary>
    private void OnContextChanged() => _description.Refresh();

    public override void Dispose()
    {
        // Both handlers come off before base disposal, so later context changes no longer refresh
        // this field.
        _sizeContext.ValueChanged -= OnContextChanged;
        _symbolContext.ValueChanged -= OnContextChanged;
        base.Dispose();
    }
}
