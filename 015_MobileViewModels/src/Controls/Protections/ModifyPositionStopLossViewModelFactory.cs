/*
 * Container-registered factory for the modify-position stop loss view model. It holds the
 * long-lived services that the view model needs. Create joins those services with four per-call
 * contexts: symbol, trade side, position and stop loss. Each call builds a new view model. The
 * factory keeps no reference to it, so disposing it is the caller's job.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Trade.Calculations;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.Protection.StopLoss;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.ValueSources.Orders;
using Mobile.ViewModels.ValueSources.Profit;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.Protections
{
    /// <summary>
    /// Registered under the interface type, so consumers resolve it by
    /// IModifyPositionStopLossViewModelFactory and not by this class.
    /// </summary>
    [Export(typeof(IModifyPositionStopLossViewModelFactory))]
    public sealed class ModifyPositionStopLossViewModelFactory
        : IModifyPositionStopLossViewModelFactory
    {
        /// <summary>
        /// A delegate the view model calls with its symbol context to get digits info. The factory
        /// only passes it on and never calls it.
        /// </summary>
        private readonly Func<ISymbolContext, IDigitsInfoValueSource>
            _digitsInfoValueSourceFactory;
        private readonly IGuaranteedStopLossStateValueSourceFactory
            _guaranteedStopLossStateValueSourceFactory;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly
            IMobileIsGuaranteedStopLossAllowedValueSourceFactory
            _mobileIsGuaranteedStopLossAllowedValueSourceFactory;
        private readonly IOrderTriggerMethodViewModelsFactory
            _orderTriggerMethodViewModelsFactory;
        private readonly IOrderValuesFactory _orderValuesFactory;
        private readonly IPickerNavigationCommandFactory
            _pickerNavigationCommandFactory;
        private readonly IPipsCalculationService _pipsCalculationService;
        private readonly IProfitValuesFactory _profitValuesFactory;
        private readonly IStopLossPipsDefaultValueService _stopLossPipsDefaultValueService;
        /// <summary>
        /// Handed to each view model unchanged. The view model calls it in its base constructor
        /// call with the symbol, position and trade side contexts, so each view model gets its own
        /// validator.
        /// </summary>
        private readonly
            IModifyPositionStopLossViewModelValidatorFactory
            _stopLossViewModelValidatorFactory;
        private readonly ISymbolContextStopLossStateValueSourceFactory
            _symbolContextStopLossStateValueSourceFactory;
        private readonly
            IThreadSafeValueSourceViewModelFactory
            _threadSafeValueSourceViewModelFactory;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
        private readonly IValidationAdapterFactory _validationAdapterFactory;

        /// <summary>
        /// Only stores the injected services. Every one of them is shared by all view models this
        /// factory creates.
        /// </summary>
        public ModifyPositionStopLossViewModelFactory(
            Func<ISymbolContext, IDigitsInfoValueSource> digitsInfoValueSourceFactory,
            IModifyPositionStopLossViewModelValidatorFactory stopLossViewModelValidatorFactory,
            IProfitValuesFactory profitValuesFactory,
            IOrderValuesFactory orderValuesFactory,
            ITradingAccountInfoRepository tradingAccountInfoRepository,
            IPipsCalculationService pipsCalculationService,
            IStopLossPipsDefaultValueService stopLossPipsDefaultValueService,
            ISymbolContextStopLossStateValueSourceFactory
                symbolContextStopLossStateValueSourceFactory,
            IGuaranteedStopLossStateValueSourceFactory
                guaranteedStopLossStateValueSourceFactory,
            IMobileIsGuaranteedStopLossAllowedValueSourceFactory
                mobileIsGuaranteedStopLossAllowedValueSourceFactory,
            IThreadSafeValueSourceViewModelFactory threadSafeValueSourceViewModelFactory,
            IPickerNavigationCommandFactory pickerNavigationCommandFactory,
            IOrderTriggerMethodViewModelsFactory orderTriggerMethodViewModelsFactory,
            IValidationAdapterFactory validationAdapterFactory,
            IMainThreadDispatcher mainThreadDispatcher)
        {
            _digitsInfoValueSourceFactory = digitsInfoValueSourceFactory;
            _stopLossViewModelValidatorFactory = stopLossViewModelValidatorFactory;
            _profitValuesFactory = profitValuesFactory;
            _orderValuesFactory = orderValuesFactory;
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _pipsCalculationService = pipsCalculationService;
            _stopLossPipsDefaultValueService = stopLossPipsDefaultValueService;
            _symbolContextStopLossStateValueSourceFactory =
                symbolContextStopLossStateValueSourceFactory;
            _guaranteedStopLossStateValueSourceFactory =
                guaranteedStopLossStateValueSourceFactory;
            _mobileIsGuaranteedStopLossAllowedValueSourceFactory =
                mobileIsGuaranteedStopLossAllowedValueSourceFactory;
            _threadSafeValueSourceViewModelFactory = threadSafeValueSourceViewModelFactory;
            _pickerNavigationCommandFactory = pickerNavigationCommandFactory;
            _orderTriggerMethodViewModelsFactory = orderTriggerMethodViewModelsFactory;
            _validationAdapterFactory = validationAdapterFactory;
            _mainThreadDispatcher = mainThreadDispatcher;
        }

        /// <summary>
        /// Takes the symbol context first, while the view model constructor takes the trade side
        /// context first. Keep the mapping below in step if either signature changes.
        /// </summary>
        public IModifyPositionStopLossViewModel Create(
            ISymbolContext symbolContext,
            IContext<Mobile.Domain.Traders.TradeSide> tradeSideContext,
            IPositionContext positionContext,
            IStopLossContext stopLossContext)
        {
            // Contexts come from the caller on each call, and services come from the fields. Two
            // calls with the same contexts still return two separate instances.
            return new ModifyPositionStopLossViewModel(tradeSideContext, symbolContext,
                stopLossContext, _digitsInfoValueSourceFactory,
                _stopLossViewModelValidatorFactory, positionContext,
                _profitValuesFactory, _orderValuesFactory, _tradingAccountInfoRepository,
                _pipsCalculationService, _stopLossPipsDefaultValueService,
                _symbolContextStopLossStateValueSourceFactory,
                _guaranteedStopLossStateValueSourceFactory,
                _mobileIsGuaranteedStopLossAllowedValueSourceFactory,
                _threadSafeValueSourceViewModelFactory,
                _pickerNavigationCommandFactory,
                _orderTriggerMethodViewModelsFactory,
                _validationAdapterFactory, _mainThreadDispatcher);
        }
    }
}
