using System.Threading.Tasks;
using Mobile.ViewModels.Apps.TradeApp.Autochartists;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Autochartists;

/// <summary>Instances of this class are used to switch view models, such that it is possible to switch before the first view model is fully initialized.</summary>
public sealed class AsyncInitializationSwitcher : IAsyncInitializationSwitcher {
	private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
	private IPrivateCancellationToken? _switchCancellationToken;

	/// <summary>Initializes a new instance of the <see cref="AsyncInitializationSwitcher"/> class.</summary>
	/// <param name="privateCancellationTokenFactory">An instance of the <see cref="IPrivateCancellationTokenFactory"/> class.</param>
	public AsyncInitializationSwitcher(IPrivateCancellationTokenFactory privateCancellationTokenFactory) {
		_privateCancellationTokenFactory = privateCancellationTokenFactory;
	}

	/// <inheritdoc/>
	public IAutochartistViewModel? CurrentValue { get; private set; }

	/// <inheritdoc/>
	public IAutochartistViewModel? NextValue { get; private set; }

	/// <inheritdoc/>
	public async Task SwitchTo(IAutochartistViewModel nextValue) {
		// Discard the next value if there is one and we had to switch earlier
		DiscardNextIfNeeded();

		// NextValue is set before SwitchStarted is raised, so handlers already see the pending
		// value.
		NextValue = nextValue;

		SwitchStarted.Raise(nextValue);

		// Each switch gets its own token. When a pending switch is superseded, DiscardNextIfNeeded
		// cancels the old token.
		_switchCancellationToken = _privateCancellationTokenFactory.Create();

		await SwitchInternal(nextValue, _switchCancellationToken.PublicToken);
	}

	/// <inheritdoc/>
	public event Action<IAutochartistViewModel>? Discarded;

	/// <inheritdoc/>
	public event Action<IAutochartistViewModel>? Switched;

	/// <inheritdoc/>
	public event Action<IAutochartistViewModel>? SwitchStarted;

	private void DiscardNextIfNeeded() {
		if (NextValue is null) {
			return;
		}

		// After cancellation, the pending SwitchInternal returns without switching. The superseded
		// value is reported as discarded here instead.
		_switchCancellationToken!.Cancel();
		Discarded.Raise(NextValue);
	}

	private async Task SwitchInternal(IAutochartistViewModel nextValue, IPublicCancellationToken cancellationToken) {
		// If initialization faults, the exception propagates out of SwitchTo and NextValue stays
		// set.
		await nextValue.Initialization;

		// Return if we already switched to another value thereby cancelling the initialization of this one
		if (cancellationToken.IsCanceled) {
			// Do not discard as the token is passed and it could have been cancelled by a following switch together with this one's discard
			return;
		}

		// Proceed with the switch if the value was indeed initialized
		DiscardCurrentIfNeeded();

		// The old current value is reported as discarded before it is replaced. NextValue is
		// cleared so a later SwitchTo will not discard the value that is now current.
		CurrentValue = nextValue;
		NextValue = null;

		Switched.Raise(CurrentValue);
	}

	private void DiscardCurrentIfNeeded() {
		if (CurrentValue is not null) {
			Discarded.Raise(CurrentValue);
		}
	}

	/// <inheritdoc/>
	public void Dispose() {
		// Both the pending value and the current value are reported as discarded. CurrentValue
		// itself is left as it is.
		DiscardNextIfNeeded();
		DiscardCurrentIfNeeded();
	}
}

/// <summary>Exports instances of the <see cref="IAsyncInitializationSwitcherFactory"/> class.</summary>
/// <param name="privateCancellationTokenFactory">An instance of the <see cref="IPrivateCancellationTokenFactory"/> class.</param>
[Export(typeof(IAsyncInitializationSwitcherFactory))]
public sealed class AsyncInitializationSwitcherFactory(IPrivateCancellationTokenFactory privateCancellationTokenFactory) : IAsyncInitializationSwitcherFactory {
	/// <inheritdoc />
	public IAsyncInitializationSwitcher Create() {
		return new AsyncInitializationSwitcher(privateCancellationTokenFactory);
	}
}
