/*
 * Shows one of four size editors (units, lots, stake or fake stake), chosen by the current UI size
 * kind. All four editors are bound to the same size and symbol contexts. Each editor is created on
 * first selection and then reused. When the kind source invalidates, the selected editor is
 * recomputed and validation moves from the previous editor to the new one, so errors come only
 * from the shown editor. A separate eager source drives the limited-risk-account flag, and Dispose
 * disposes only editors that were created.
 */
using System;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Controls.SizeControl.FakeStakeControl;
using Mobile.ViewModels.Controls.SizeControl.LotsControl;
using Mobile.ViewModels.Controls.SizeControl.StakeControl;
using Mobile.ViewModels.Controls.SizeControl.UnitsControl;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Controls.SizeControl
{
    public class SizeViewModel : ViewModelWithPropagatedValidation, ISizeViewModel
    {
        private readonly ICalculatedField<bool> _isLimitedRiskAccount;
        private readonly IIsLimitedRiskAccountEagerValueSource _isLimitedRiskAccountEagerValueSource;
        private readonly ICalculatedField<ISizeValuesViewModel> _sizeValuesViewModelField;
        private IViewModelWithValidation _currentValidatedChild;
        private Lazy<IFakeStakeViewModel> _fakeStakeViewModelLazy;
        private Lazy<ILotsViewModel> _lotsViewModelLazy;
        private Lazy<IStakeViewModel> _stakeViewModelLazy;

        private Lazy<IUnitsViewModel> _unitsViewModelLazy;

        public SizeViewModel(ISizeContext sizeContext,
                             ISymbolContext symbolContext,
                             Func<ISymbolContext, IUISizeKindValueSource> sizeKindValueSourceFactory,
                             IStakeViewModelFactory stakeViewModelFactory,
                             IUnitsViewModelFactory unitsViewModelFactory,
                             ILotsViewModelFactory lotsViewModelFactory,
                             IFakeStakeViewModelFactory fakeStakeViewModelFactory,
                             IIsLimitedRiskAccountEagerValueSource isLimitedRiskAccountEagerValueSource,
                                IValidationAdapterFactory validationAdapterFactory)
            : base(validationAdapterFactory)
        {
            _isLimitedRiskAccountEagerValueSource = isLimitedRiskAccountEagerValueSource;
            // The lazies defer factory calls until the kind first selects an editor, so unselected
            // editors are never built.
            _stakeViewModelLazy = new Lazy<IStakeViewModel>(() => stakeViewModelFactory.Create(sizeContext, symbolContext));
            _unitsViewModelLazy = new Lazy<IUnitsViewModel>(() => unitsViewModelFactory.Create(sizeContext, symbolContext));
            _lotsViewModelLazy = new Lazy<ILotsViewModel>(() => lotsViewModelFactory.Create(sizeContext, symbolContext));
            _fakeStakeViewModelLazy = new Lazy<IFakeStakeViewModel>(() => fakeStakeViewModelFactory.Create(sizeContext, symbolContext));
            _isLimitedRiskAccountEagerValueSource.Invalidated += OnLimitedRiskAccountValueSourceValueChanged;

            // The calculated field is refreshed from the eager source's Invalidated event, not on
            // every read.
            _isLimitedRiskAccount = CalculatedFields.CreateCalculatedField<bool>(this, nameof(IsLimitedRiskAccount), () => _isLimitedRiskAccountEagerValueSource.Value);

            Kind = sizeKindValueSourceFactory(symbolContext).ToThreadSafeViewModel();
            // This field must be created after Kind, because GetSizeValuesViewModel reads
            // Kind.Value.
            _sizeValuesViewModelField = CalculatedFields.CreateCalculatedField<ISizeValuesViewModel>(this, nameof(SizeValuesViewModel), GetSizeValuesViewModel);

            // The initial editor is registered before the kind subscription, so the first
            // invalidation always finds a child to swap out.
            RegisterChildForValidation();

            Kind.ValueSourceInvalidated += OnKindValueSourceInvalidated;
        }

        public IThreadSafeValueSourceViewModel<UISizeKind> Kind { get; }

        public bool IsLimitedRiskAccount => _isLimitedRiskAccount.Value;

        public ISizeValuesViewModel SizeValuesViewModel => _sizeValuesViewModelField.Value;

        private void OnLimitedRiskAccountValueSourceValueChanged()
        {
            _isLimitedRiskAccount.Refresh();
        }

        private void RegisterChildForValidation()
        {
            // The previous child is removed first so that at most one editor feeds validation. If
            // the kind did not really change, the same editor is removed and added again.
            if (_currentValidatedChild != null)
            {
                RemoveChildrenFromValidation(_currentValidatedChild);
            }

            _currentValidatedChild = SizeValuesViewModel;
            AddChildrenForValidation(_currentValidatedChild);
        }

        private ISizeValuesViewModel GetSizeValuesViewModel()
        {
            var uiSizeKind = Kind.Value;

            // A kind outside the four known values throws ArgumentOutOfRangeException, which
            // surfaces through SizeValuesViewModel.
            return uiSizeKind switch
            {
                UISizeKind.Units => _unitsViewModelLazy.Value,
                UISizeKind.Lots => _lotsViewModelLazy.Value,
                UISizeKind.Stake => _stakeViewModelLazy.Value,
                UISizeKind.FakeStake => _fakeStakeViewModelLazy.Value,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        private void OnKindValueSourceInvalidated()
        {
            // The refresh must come first, because RegisterChildForValidation reads
            // SizeValuesViewModel to find the new child.
            _sizeValuesViewModelField.Refresh();
            RegisterChildForValidation();
        }

        public override void Dispose()
        {
            Kind.ValueSourceInvalidated -= OnKindValueSourceInvalidated;
            Kind.Dispose();

            // The IsValueCreated checks avoid building an editor only to dispose it.
            if (_stakeViewModelLazy.IsValueCreated)
            {
                _stakeViewModelLazy.Value.Dispose();
            }

            if (_unitsViewModelLazy.IsValueCreated)
            {
                _unitsViewModelLazy.Value.Dispose();
            }

            if (_lotsViewModelLazy.IsValueCreated)
            {
                _lotsViewModelLazy.Value.Dispose();
            }

            if (_fakeStakeViewModelLazy.IsValueCreated)
            {
                _fakeStakeViewModelLazy.Value.Dispose();
            }

            _isLimitedRiskAccountEagerValueSource.Invalidated -= OnLimitedRiskAccountValueSourceValueChanged;

            // The lazies are cleared after disposal, so any later read throws instead of returning
            // a disposed editor.
            _stakeViewModelLazy = null;
            _lotsViewModelLazy = null;
            _unitsViewModelLazy = null;
            _fakeStakeViewModelLazy = null;
            _currentValidatedChild = null;

            base.Dispose();
        }
    }
}
