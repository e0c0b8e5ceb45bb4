using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Apps;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.ValueSources;

/// <summary>
/// Base for bool value sources that become true once the given app kind has been selected and then
/// stay true. The constructor checks at once and subscribes to Changed only if the kind has not yet
/// been selected. The handler invalidates once when the kind first appears and then unsubscribes.
/// </summary>
public abstract class AppOnceActivatedValueSourceBase : ValueSource<bool>
{
	private readonly ICurrentAppService _currentAppService;
	private readonly AppKind _desiredAppKind;

	private bool _desiredAppHasEverBeenSelected;

	protected AppOnceActivatedValueSourceBase(
		AppKind desiredAppKind,
		ICurrentAppService currentAppService)
	{
		_desiredAppKind = desiredAppKind;
		_currentAppService = currentAppService;

		CheckCurrentApp();

		if (!_desiredAppHasEverBeenSelected)
		{
			_currentAppService.Changed += OnCurrentAppChanged;
		}
	}

	private void OnCurrentAppChanged()
	{
		CheckCurrentApp();

		if (!_desiredAppHasEverBeenSelected)
		{
			return;
		}

		Invalidate();
		// After the flag is set it can never be cleared, so later app changes cannot alter the
		// value.
		_currentAppService.Changed -= OnCurrentAppChanged;
	}

	private void CheckCurrentApp()
	{
		if (_currentAppService.SelectedApp == _desiredAppKind)
		{
			_desiredAppHasEverBeenSelected = true;
		}
	}

	protected override bool CalculateValue() => _desiredAppHasEverBeenSelected;

	public void Dispose()
	{
		_currentAppService.Changed -= OnCurrentAppChanged;
	}
}
