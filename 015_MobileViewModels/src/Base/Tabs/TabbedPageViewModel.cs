/*
 * Base for pages that host tabs and keep one of them selected. Subclasses change the tab list
 * through AddTabs, SetUpTabs or RemoveTabs on the main thread. AddTabs and SetUpTabs then re-apply
 * the initial selection rule. A tab kind can be requested before its tab exists: the kind is
 * remembered and applied when a matching tab arrives, using TabKindToViewModelTypeDictionary to
 * find the type. Each selection change runs one callback that updates flags, the action button,
 * activation, analytics and the public event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Collections;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Base.Tabs
{
	public abstract class TabbedPageViewModel<TInitParameter, TTabKind> : PageViewModel<TInitParameter>, ITabbedPageViewModel, ICurrentCultureChangedListener
		where TInitParameter : TabbedViewModelInitParameters<TTabKind>, new()
		where TTabKind : struct
	{
		private readonly ICurrentCultureService _currentCultureService;
		private readonly ILogger _logger;
		private readonly IScreenAnalyticService _screenAnalyticService;
		private readonly IThreadSafeField<ITabViewModel> _selectedTabViewModelField;
		private readonly FastObservableCollection<ITabViewModel> _tabViewModels;

		/// <summary>
		/// The pending kind requested through SetSelectedTab(TTabKind). It is cleared only when
		/// SetSelectedTab(Type) succeeds, so it survives tab list changes until a matching tab is
		/// found.
		/// </summary>
		private TTabKind? _desiredTabKind;
		private ITabViewModelWithActiveState _lastActivatedViewModel;
		private IUIThreadCollection<ITabViewModel> _tabViewModelCollection;

		protected TabbedPageViewModel(IMainThreadDispatcher mainThreadDispatcher,
			IPrivateCancellationTokenFactory privateCancellationTokenFactory,
			Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
			IScreenAnalyticService screenAnalyticService,
			ICurrentCultureService currentCultureService,
			IValidationAdapterFactory validationAdapterFactory
			)
			: base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
		{
			_logger = LoggerFactory.GetClassLogger(GetType().Name);

			_screenAnalyticService = screenAnalyticService;
			_currentCultureService = currentCultureService;
			FluidOnBoardingRibbonViewModel = fluidOnBoardingRibbonViewModelFactory();

			// The steps run in order: IsSelected flags are set first so they match before anyone
			// is notified, then ActionButtonViewModel is re-raised because it derives from the
			// selection, then activation and analytics run, and the public event comes last.
			_selectedTabViewModelField = ThreadSafeFields.CreateMutable<ITabViewModel>(this, () =>
			{
				_logger.Info("_selectedTabViewModelField refreshed");
				OnSelectedTabViewModelChanged();
				RaisePropertyChanged(nameof(ActionButtonViewModel));
				Activate(SelectedTabViewModel);
				SelectedTabViewModelChanged.Raise();
			});
			_tabViewModels = new FastObservableCollection<ITabViewModel>();
			_currentCultureService.CurrentCultureChangedEvent.AddListener(this);
		}

		/// <summary>
		/// Each tab re-raises Title so that bindings read it again after the culture changes.
		/// </summary>
		public virtual void OnCurrentCultureChanged()
		{
			foreach (var viewModel in _tabViewModels)
				viewModel.RaisePropertyChanged(nameof(viewModel.Title));
		}

		public IFluidOnBoardingRibbonViewModel FluidOnBoardingRibbonViewModel { get; }

		public IUIThreadCollection<ITabViewModel> TabViewModelCollection
		{
			get => _tabViewModelCollection;
			private set => SetProperty(ref _tabViewModelCollection, value);
		}

		public ITabViewModel SelectedTabViewModel
		{
			get => _selectedTabViewModelField.Get();
			set => _selectedTabViewModelField.Set(value);
		}

		public event Action SelectedTabViewModelChanged;

		public virtual bool ShowTabBar => true;

		public override string AnalyticScreenId => (SelectedTabViewModel as IAnalyticIdProvider)?.AnalyticScreenId;

		public IActionButtonViewModel ActionButtonViewModel => (SelectedTabViewModel as IActionButtonOwner)?.ActionButtonViewModel;

		public void SetSelectedTab(Type tabViewModelType)
		{
			ThreadAssert.IsMain();
			// Matching uses IsInstanceOfType, so the first tab of the type or a subtype wins. If
			// nothing matches, the call throws before either the selection or the pending kind
			// changes.
			var newValue = _tabViewModels.FirstOrDefault(m => tabViewModelType.IsInstanceOfType(m));

			SelectedTabViewModel = newValue ?? throw new InvalidOperationException($"Can not find view model for {tabViewModelType}");
			_desiredTabKind = null;
		}

		/// <summary>
		/// The previous tab is deactivated even when the new one has no active state, and in that
		/// case no tab stays activated. A null tab skips screen tracking.
		/// </summary>
		private void Activate(IAnalyticIdProvider newValue)
		{
			_lastActivatedViewModel?.OnDeactivated();
			_lastActivatedViewModel = newValue as ITabViewModelWithActiveState;
			_lastActivatedViewModel?.OnActivated();

			if (newValue != null)
				_screenAnalyticService.TrackScreen(newValue.AnalyticScreenId);
		}

		/// <summary>
		/// The tab is selected at once only if the kind has a mapped type and a tab of that type is
		/// present. Otherwise the kind stays pending, and each AddTabs or SetUpTabs call retries
		/// it.
		/// </summary>
		protected void SetSelectedTab(TTabKind tabKind)
		{
			_desiredTabKind = tabKind;

			if (TabKindToViewModelTypeDictionary != null
				&& TabKindToViewModelTypeDictionary.TryGetValue(tabKind, out var tabViewModelType)
				&& _tabViewModels.Any(model => tabViewModelType.IsInstanceOfType(model)))
			{
				SetSelectedTab(tabViewModelType);
			}
			else
			{
				_logger.Info($"DesiredTabKind {_desiredTabKind} will be applied on suitable tab received.");
			}
		}

		protected virtual void OnSelectedTabViewModelChanged()
		{
			foreach (var viewModel in _tabViewModels)
				viewModel.IsSelected = viewModel == SelectedTabViewModel;
		}

		protected override async Task InitializeAsync(TInitParameter parameters, IPublicCancellationToken cancellationToken)
		{
			ThreadAssert.IsMain();
			await base.InitializeAsync(parameters, cancellationToken);
			// When parameters is null, a fresh TInitParameter is used, so the pending kind becomes
			// default(TTabKind).
			SetSelectedTab((parameters ?? new TInitParameter()).DesiredTabKind);
		}

		protected void AddTabs(params ITabViewModel[] tabs)
		{
			ThreadAssert.IsMain();

			using (SystemTrace.Measure(nameof(AddTabs)))
			{
				// Except yields only tabs that are not already present, each one once, so no tab
				// is added or registered for validation twice.
				var diff = tabs.Except(_tabViewModels).ToArray();

				_tabViewModels.AddRange(diff);

				if (TabViewModelCollection == null)
				{
					var _ = TabViewModelCollection = _tabViewModels.AsUIThreadCollection();
				}

				AddChildrenForValidation(diff.OfType<IViewModelWithValidation>());

				SetInitialSelectedTabViewModel();
			}
		}

		protected void SetUpTabs(params ITabViewModel[] tabs)
		{
			ThreadAssert.IsMain();

			using (SystemTrace.Measure(nameof(SetUpTabs)))
			{
				// Makes the list match tabs in the given order. Tabs missing from the argument are
				// removed first, which can move the selection, and then the rest are moved or
				// inserted into place.
				var tabsToRemove = _tabViewModels.Where(model => !tabs.Contains(model)).ToArray();
				RemoveTabs(tabsToRemove);
				var tabsToAdd = InsertTabsIfNeeded(tabs);
				AddChildrenForValidation(tabsToAdd.OfType<IViewModelWithValidation>());

				SetInitialSelectedTabViewModel();
			}
		}

		/// <summary>
		/// Moves each tab to index i when that slot holds a different tab. Example: starting from
		/// [A,C] with tabs [C,A], at i=0 the slot holds A, so C is removed and inserted at 0,
		/// giving [C,A]; at i=1 the slot already holds A. The diff is taken before any moves, so it
		/// holds only the new tabs.
		/// </summary>
		private ITabViewModel[] InsertTabsIfNeeded(ITabViewModel[] tabs)
		{
			var diff = tabs.Except(_tabViewModels).ToArray();

			for (int i = 0; i < tabs.Length; i++)
			{
				var tab = tabs[i];

				if (_tabViewModels.Count <= i || tab != _tabViewModels[i])
				{
					_tabViewModels.Remove(tab);
					_tabViewModels.Insert(i, tab);
				}
			}

			return diff;
		}

		protected void RemoveTabs(params ITabViewModel[] tabs)
		{
			ThreadAssert.IsMain();

			using (SystemTrace.Measure(nameof(RemoveTabs)))
			{
				// Tabs that are not present are ignored. If the selected tab is removed, the
				// selection falls to the last remaining tab, or to null when none remain.
				var tabsToRemove = tabs.Where(model => _tabViewModels.Contains(model)).ToArray();
				_tabViewModels.RemoveRange(tabsToRemove);

				RemoveChildrenFromValidation(tabsToRemove.OfType<IViewModelWithValidation>());
				DeselectRemovedTabViewModelIfNeeded(tabsToRemove);
			}
		}

		/// <summary>
		/// A pending kind takes priority. Otherwise the first tab is selected only when the current
		/// selection is null or no longer in the list, so a valid existing selection is kept.
		/// </summary>
		private void SetInitialSelectedTabViewModel()
		{
			if (_desiredTabKind != null)
			{
				SetSelectedTab(_desiredTabKind.Value);
			}
			else if (_tabViewModels.Any() && !_tabViewModels.Contains(SelectedTabViewModel))
			{
				SetSelectedTab(_tabViewModels.First().GetType());
			}
		}

		private void DeselectRemovedTabViewModelIfNeeded(IEnumerable<ITabViewModel> tabViewModelsToRemove)
		{
			if (tabViewModelsToRemove.Contains(SelectedTabViewModel))
				SelectedTabViewModel = _tabViewModels.LastOrDefault();
		}

		public override void Dispose()
		{
			_logger.Info($"Dispose TabbedPageViewModel. HashCode: {GetHashCode()}");
			_currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
			TabViewModelCollection?.Dispose();
			FluidOnBoardingRibbonViewModel.Dispose();
			_selectedTabViewModelField.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// If this is null, kind requests stay pending.
		/// </summary>
		protected abstract Dictionary<TTabKind, Type> TabKindToViewModelTypeDictionary { get; }
	}

	public abstract class TabbedPageViewModel<TTabKind> : TabbedPageViewModel<TabbedViewModelInitParameters<TTabKind>, TTabKind>
		where TTabKind : struct
	{

		protected TabbedPageViewModel(
			IMainThreadDispatcher mainThreadDispatcher,
			IPrivateCancellationTokenFactory privateCancellationTokenFactory,
			Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
			IScreenAnalyticService screenAnalyticService,
			ICurrentCultureService currentCultureService,
			IValidationAdapterFactory validationAdapterFactory)
			: base(mainThreadDispatcher, privateCancellationTokenFactory, fluidOnBoardingRibbonViewModelFactory,
				screenAnalyticService, currentCultureService, validationAdapterFactory)
		{
		}
	}

	/// <summary>
	/// DesiredTabKind stays at default(TTabKind) unless it is set.
	/// </summary>
	public class TabbedViewModelInitParameters<TTabTypes>
	{
		public TTabTypes DesiredTabKind { get; set; }
	}
}
