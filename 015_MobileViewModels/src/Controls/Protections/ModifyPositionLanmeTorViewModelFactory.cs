/*
 * Creates ModifyPositionLanmeTorViewModel instances from two groups of inputs. Shared services are
 * injected once into this factory and kept in fields. Per-position contexts (symbol, trade side,
 * position, LanmeTor) are supplied on each Create call. Create combines the two groups in the
 * order the view model's constructor expects, so all view models produced here share the same
 * service instances.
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
/// Registered with InstanceKind.Single for IModifyPositionLanmeTorViewModelFactory. Consumers
/// therefore share one factory, and the services held in its fields are reused for every view model
/// it creates.
/// </summary>
[Export(InstanceKind.Single, typeof(IModifyPositionLanmeTorViewModelFactory))]
public class ModifyPositionLanmeTorViewModelFactory : IModifyPositionLanmeTorViewModelFactory
{
    /// <summary>
    /// Forwarded as a delegate rather than an already-built value source, which leaves it to the
    /// view model to call it with a symbol context.
    /// </summary>
    private readonly Func<ISymbolContext,IDigitsInfoValueSource> _digitsInfoValueSourceFactory;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    /// <summary>
    /// This is not a validator itself. The view model's constructor calls its Create, so a new
    /// validator is built for each view model from that view model's contexts.
    /// </summary>
    private readonly IModifyPositionLanmeTorViewModelValidatorFactory _modifyPositionLanmeTorViewModelValidatorFactory;
    private readonly IOrderValuesFactory _orderValuesFactory;
    private readonly IPipsCalculationService _pipsCalculationService;
    private readonly IProfitValuesFactory _profitValuesFactory;

    private readonly ILanmeTorPipsDefaultValueService _lanmeTorPipsDefaultValueService;
    private readonly IThreadSafeValueSourceViewModelFactory _threadSafeValueSourceViewModelFactory;
    private readonly IValidationAdapterFactory _validationAdapterFactory;

    /// <summary>
    /// Only stores dependencies; no work happens until Create is called.
    /// </summary>
    public ModifyPositionLanmeTorViewModelFactory(IModifyPositionLanmeTorViewModelValidatorFactory modifyPositionLanmeTorViewModelValidatorFactory,
                                                    Func<ISymbolContext,IDigitsInfoValueSource> digitsInfoValueSourceFactory,
                                                    IProfitValuesFactory profitValuesFactory,
                                                    IOrderValuesFactory orderValuesFactory,
                                                    IPipsCalculationService pipsCalculationService,
                                                    ILanmeTorPipsDefaultValueService lanmeTorPipsDefaultValueService,
                                                    IThreadSafeValueSourceViewModelFactory threadSafeValueSourceViewModelFactory,
                                                    IValidationAdapterFactory validationAdapterFactory,
                                                    IMainThreadDispatcher mainThreadDispatcher)
    {
        _modifyPositionLanmeTorViewModelValidatorFactory = modifyPositionLanmeTorViewModelValidatorFactory;
        _digitsInfoValueSourceFactory = digitsInfoValueSourceFactory;
        _profitValuesFactory = profitValuesFactory;
        _orderValuesFactory = orderValuesFactory;
        _pipsCalculationService = pipsCalculationService;
        _lanmeTorPipsDefaultValueService = lanmeTorPipsDefaultValueService;
        _threadSafeValueSourceViewModelFactory = threadSafeValueSourceViewModelFactory;
        _validationAdapterFactory = validationAdapterFactory;
        _mainThreadDispatcher = mainThreadDispatcher;
    }

    /// <summary>
    /// Each call returns a new view model, and nothing is cached. Calling Create twice for the same
    /// position gives two independent view models, each with its own validator. The four context
    /// arguments are not kept by the factory.
    /// </summary>
    public IModifyPositionLanmeTorViewModel Create(ISymbolContext symbolContext,
                                                     IContext<TradeSide> tradeSideContext,
                                                     IPositionContext positionContext,
                                                     ILanmeTorContext lanmeTorContext)
    {
        // The arguments follow the view model constructor's order, not Create's own.
        // lanmeTorContext moves to third place and positionContext to sixth.
        return new ModifyPositionLanmeTorViewModel(symbolContext,
                                                     tradeSideContext,
                                                     lanmeTorContext,
                                                     _modifyPositionLanmeTorViewModelValidatorFactory,
                                                     _digitsInfoValueSourceFactory,
                                                     positionContext,
                                                     _profitValuesFactory,
                                                     _orderValuesFactory,
                                                     _pipsCalculationService,
                                                     _lanmeTorPipsDefaultValueService,
                                                     _threadSafeValueSourceViewModelFactory,
                                                     _validationAdapterFactory,
                                                     _mainThreadDispatcher);
    }
}
