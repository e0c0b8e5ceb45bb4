using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.ViewModels.Services.QuickTrade.Elronex;

[Export(InstanceKind.Lazy, typeof(IQuickTradeCheckToleranceSettingsService))]
public sealed class ElronexQuickTradeCheckToleranceSettingsService : IQuickTradeCheckToleranceSettingsService
{
	private readonly IBuildConfiguration _buildConfiguration;
	private readonly ElronexQuickTradeCheckToleranceSettingsServiceMemento _settingsServiceMemento;
	/// <summary>
	/// In-memory value for builds that are not Elronex. It starts null and is not persisted.
	/// </summary>
	private bool? _checkTolerance;

	public ElronexQuickTradeCheckToleranceSettingsService(ElronexQuickTradeCheckToleranceSettingsServiceMemento settingsServiceMemento
		, IBuildConfiguration buildConfiguration)
	{
		_settingsServiceMemento = settingsServiceMemento;
		_buildConfiguration = buildConfiguration;
	}

	public bool? CheckTolerance
	{
		// Only Elronex broker builds read and write the persisted value. Other builds use the
		// field, which resets with each new instance.
		get => _buildConfiguration.IsElronexBroker ? _settingsServiceMemento.CheckTolerance : _checkTolerance;
		set
		{
			if (_buildConfiguration.IsElronexBroker)
				_settingsServiceMemento.CheckTolerance = value;
			else
				_checkTolerance = value;
		}
	}
}
