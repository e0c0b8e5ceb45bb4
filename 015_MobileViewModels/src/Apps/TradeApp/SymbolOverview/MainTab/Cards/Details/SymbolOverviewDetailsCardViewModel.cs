using System.Threading.Tasks;
using Mobile.Domain.Async;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Symbols.Info;
using Mobile.ViewModels.Symbols.Info.Providers;
using Mobile.ViewModels.Symbols.Info.Providers.Factories;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Details;

/// <summary>Represents a Symbol Overview Details card.</summary>
[Export(InstanceKind.InstancePerDependency, typeof(ISymbolOverviewDetailsCardViewModel), typeof(ISymbolInfoContextViewModel))]
public sealed class SymbolOverviewDetailsCardViewModel : ViewModel, ISymbolOverviewDetailsCardViewModel, ISymbolInfoContextViewModel, ICurrentCultureChangedListener {
	private readonly ICurrentCultureService _currentCultureService;
	private readonly IMainThreadDispatcher _mainThreadDispatcher;
	private readonly ICalculatedField<bool> _isInvertedRateVisible;
	private readonly ISymbolContext _symbolContext;
	private readonly ICalculatedField<string> _symbolDescription;
	private readonly IEnumerable<ISymbolPropertiesProvider> _symbolPropertiesProviders;
	private IEnumerable<ISymbolPropertyViewModel>? _propertiesBlock;

	/// <summary>Initializes a new instance of the <see cref="SymbolOverviewDetailsCardViewModel"/> class.</summary>
	/// <param name="symbolContext">An instance of the <see cref="ISymbolContext"/> associated with this card.</param>
	/// <param name="invertedRateViewModelFactory">An instance of the <see cref="IInvertedRateViewModel"/> factory used to create the inverted rate.</param>
	/// <param name="symbolInfoProvidersFactory">An instance of the <see cref="ISymbolInfoProvidersFactory"/> providing the factory for symbol information.</param>
	/// <param name="invertedRateAvailabilityService">An instance of the <see cref="IInvertedRateAvailabilityService"/> service that provides information about the availability of the inverted rate.</param>
	/// <param name="currentCultureService">An instance of the <see cref="ICurrentCultureService"/> service that provides service that identifies the localization of the application.</param>
	/// <param name="mainThreadDispatcher">A dispatcher to synchronize the collection.</param>
	public SymbolOverviewDetailsCardViewModel(
		ISymbolContext symbolContext,
		Func<ISymbol, IInvertedRateViewModel> invertedRateViewModelFactory,
		ISymbolInfoProvidersFactory symbolInfoProvidersFactory,
		IInvertedRateAvailabilityService invertedRateAvailabilityService,
		ICurrentCultureService currentCultureService,
		IMainThreadDispatcher mainThreadDispatcher) {
		_symbolContext = symbolContext;
		_currentCultureService = currentCultureService;
		_mainThreadDispatcher = mainThreadDispatcher;
		// Replacing the symbol and updating the current one both refresh the description and
		// rebuild the properties.
		_symbolContext.ValueChanged += OnSymbolUpdated;
		_symbolContext.Updated += OnSymbolUpdated;
		_symbolDescription = CalculatedFields.CreateCalculatedField(this, nameof(SymbolDescription), CalculateSymbolDescription);
		// Availability is checked against whichever symbol the context holds when the field is
		// evaluated.
		_isInvertedRateVisible = CalculatedFields.CreateCalculatedField(this, nameof(IsInvertedRateVisible), () => invertedRateAvailabilityService.IsInvertedRateAvailable(_symbolContext.Value));
		_symbolPropertiesProviders = symbolInfoProvidersFactory.Create(_symbolContext);
		_symbolPropertiesProviders.ForEach(provider => provider.PropertiesChanged += ReinitializePropertiesBlock);

		// InvertedRate is get-only, so it is created only if the rate is visible at construction.
		// It stays bound to the symbol passed here, even if the context's value changes later.
		if (IsInvertedRateVisible) {
			InvertedRate = invertedRateViewModelFactory(_symbolContext.Value);
		}

		_currentCultureService.CurrentCultureChangedEvent.AddListener(this);

		// The task is created but not started, so the first build runs only when the holder of
		// Initialization starts it. Until then PropertiesBlock stays null.
		Initialization = new Task(ReinitializePropertiesBlock);
	}

	/// <inheritdoc />
	public void OnCurrentCultureChanged() {
		ReinitializePropertiesBlock();
	}

	/// <inheritdoc/>
	public bool IsInvertedRateVisible => _isInvertedRateVisible.Value;

	/// <inheritdoc/>
	public string? SymbolDescription => _symbolDescription.Value;

	/// <inheritdoc cref="ISymbolOverviewDetailsCardViewModel.PropertiesBlock"/>
	public IEnumerable<ISymbolPropertyViewModel>? PropertiesBlock {
		get => _propertiesBlock;
		private set => SetProperty(ref _propertiesBlock, value);
	}

	/// <summary>Gets the inverted rate.</summary>
	public IInvertedRateViewModel? InvertedRate { get; }

	private string CalculateSymbolDescription() {
		// Falls back to the name when the description is null or empty.
		return string.IsNullOrEmpty(_symbolContext.Value.Description) ? _symbolContext.Value.Name : _symbolContext.Value.Description!;
	}

	private void OnSymbolUpdated() {
		_symbolDescription.Refresh();
		ReinitializePropertiesBlock();
	}

	private void ReinitializePropertiesBlock() {
		// Rebuilds run through the main thread dispatcher at background priority. Symbol, provider
		// and culture events all end up here.
		_mainThreadDispatcher.TryExecuteSyncOrSchedule(
			() => {
				// The previous items are disposed before the list is replaced, so each list owns
				// its property view models.
				PropertiesBlock?.DisposeAll();
				// ToList fixes the exact instances shown. A later DisposeAll then disposes those
				// same items instead of enumerating the providers again.
				PropertiesBlock = _symbolPropertiesProviders.SelectMany(block => block.Properties).ToList();
			},
			nameof(ReinitializePropertiesBlock),
			DispatcherPriority.Background);
	}

	/// <inheritdoc />
	public override void Dispose() {
		// Handlers are detached before the block and the providers are disposed.
		_symbolContext.ValueChanged -= OnSymbolUpdated;
		_symbolContext.Updated -= OnSymbolUpdated;
		_currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);

		PropertiesBlock?.DisposeAll();

		_symbolPropertiesProviders.ForEach(provider => provider.PropertiesChanged -= ReinitializePropertiesBlock);
		_symbolPropertiesProviders.DisposeAll();

		InvertedRate?.Dispose();

		base.Dispose();
	}

	/// <inheritdoc />
	public Task Initialization { get; }
}
