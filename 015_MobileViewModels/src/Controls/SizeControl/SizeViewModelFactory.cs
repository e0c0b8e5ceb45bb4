/*
 * Creates SizeViewModel instances and is exported as a single instance per owner. It stores the
 * sub-factories for stake, units, lots and fake-stake view models, together with the size-kind
 * source factory, the limited-risk account source and the validation adapter factory. It passes
 * all of them, with the caller's size and symbol contexts, into each new SizeViewModel.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Controls.SizeControl.FakeStakeControl;
using Mobile.ViewModels.Controls.SizeControl.LotsControl;
using Mobile.ViewModels.Controls.SizeControl.StakeControl;
using Mobile.ViewModels.Controls.SizeControl.UnitsControl;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.SizeControl;

[Export(InstanceKind.SingleInstancePerOwner, typeof(ISizeViewModelFactory))]
public class SizeViewModelFactory : ISizeViewModelFactory
{
    private readonly IFakeStakeViewModelFactory _fakeStakeViewModelFactory;
    /// <summary>
    /// One shared instance goes to every SizeViewModel this factory creates, unlike the per-symbol
    /// sources built through the Func fields.
    /// </summary>
    private readonly IIsLimitedRiskAccountEagerValueSource _isLimitedRiskAccountEagerValueSource;
    private readonly ILotsViewModelFactory _lotsViewModelFactory;
    /// <summary>
    /// Called with a symbol context to produce a size-kind value source, so each symbol context can
    /// get its own source.
    /// </summary>
    private readonly Func<ISymbolContext, IUISizeKindValueSource> _sizeKindValueSourceFactory;
    private readonly IStakeViewModelFactory _stakeViewModelFactory;
    private readonly IUnitsViewModelFactory _unitsViewModelFactory;
    private readonly IValidationAdapterFactory _validationAdapterFactory;

    public SizeViewModelFactory(Func<ISymbolContext, IUISizeKindValueSource> sizeKindValueSourceFactory,
        IStakeViewModelFactory stakeViewModelFactory,
        IUnitsViewModelFactory unitsViewModelFactory,
        ILotsViewModelFactory lotsViewModelFactory,
        IFakeStakeViewModelFactory fakeStakeViewModelFactory,
        IIsLimitedRiskAccountEagerValueSource isLimitedRiskAccountEagerValueSource,
        IValidationAdapterFactory validationAdapterFactory)
    {
        _sizeKindValueSourceFactory = sizeKindValueSourceFactory;
        _stakeViewModelFactory = stakeViewModelFactory;
        _unitsViewModelFactory = unitsViewModelFactory;
        _lotsViewModelFactory = lotsViewModelFactory;
        _fakeStakeViewModelFactory = fakeStakeViewModelFactory;
        _isLimitedRiskAccountEagerValueSource = isLimitedRiskAccountEagerValueSource;
        _validationAdapterFactory = validationAdapterFactory;
    }

    /// <summary>
    /// Each call builds a fresh SizeViewModel and keeps no reference to it. The sub-factories are
    /// passed as factories and not as finished view models, so the SizeViewModel decides which
    /// kind-specific view model to create.
    /// </summary>
    public ISizeViewModel Create(ISizeContext sizeContext, ISymbolContext symbolContext)
    {
        return new SizeViewModel(sizeContext, symbolContext, _sizeKindValueSourceFactory, _stakeViewModelFactory,
            _unitsViewModelFactory, _lotsViewModelFactory, _fakeStakeViewModelFactory, _isLimitedRiskAccountEagerValueSource,
            _validationAdapterFactory);
    }
}
