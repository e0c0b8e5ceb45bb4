/*
 * Binds the shared position-protection editing logic to the LanmeTor case. The class adds no
 * members of its own and only chooses what to hand to its base view model. Its one job is to build
 * a LanmeTor validator from the symbol, position and trade-side contexts. It passes that validator
 * to ModifyPositionProtectionViewModel, together with the LanmeTor context and the shared
 * services. Everything else the view model does comes from that base class.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.Domain.Trade.Calculations;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.ValueSources.Orders;
using Mobile.ViewModels.ValueSources.Profit;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.Protections;

/// <summary>
/// The class is sealed and has no members, so changes to how LanmeTor values are edited or
/// validated belong in the base class or in the validator factory, not here. It is exposed through
/// both IModifyPositionLanmeTorViewModel and IProtectionViewModel.
/// </summary>
public sealed class ModifyPositionLanmeTorViewModel : ModifyPositionProtectionViewModel, IModifyPositionLanmeTorViewModel, IProtectionViewModel
{
    /// <summary>
    /// The validator is created inside the base-constructor call, so each view model gets a new
    /// validator from the factory before the base constructor runs. tradeSideContext reaches only
    /// that validator and is not passed to the base, while lanmeTorContext goes to the base. The
    /// order of arguments in this signature differs from the order in the base call. When editing
    /// either list, match parameters by meaning, not by position.
    /// </summary>
    public ModifyPositionLanmeTorViewModel(ISymbolContext symbolContext,
                                             IContext<TradeSide> tradeSideContext,
                                             ILanmeTorContext lanmeTorContext,
                                             IModifyPositionLanmeTorViewModelValidatorFactory modifyPositionLanmeTorViewModelValidatorFactory,
                                             Func<ISymbolContext,IDigitsInfoValueSource> digitsInfoValueSourceFactory,
                                             IPositionContext positionContext,
                                             IProfitValuesFactory profitValuesFactory,
                                             IOrderValuesFactory orderValuesFactory,
                                             IPipsCalculationService pipsCalculationService,
                                             ILanmeTorPipsDefaultValueService lanmeTorPipsDefaultValueService,
                                             IThreadSafeValueSourceViewModelFactory threadSafeValueSourceViewModelFactory,
                                             IValidationAdapterFactory validationAdapterFactory,
                                             IMainThreadDispatcher mainThreadDispatcher) : base(modifyPositionLanmeTorViewModelValidatorFactory.Create(symbolContext,
                                                                                                                                                         positionContext,
                                                                                                                                                         tradeSideContext),
                                                                                                positionContext,
                                                                                                symbolContext,
                                                                                                digitsInfoValueSourceFactory,
                                                                                                profitValuesFactory,
                                                                                                orderValuesFactory,
                                                                                                pipsCalculationService,
                                                                                                lanmeTorPipsDefaultValueService,
                                                                                                threadSafeValueSourceViewModelFactory,
                                                                                                lanmeTorContext,
                                                                                                validationAdapterFactory,
                                                                                                mainThreadDispatcher)
    {
    }
}
