/*
 * Mirrors the current trader account's details into the memento for the current user, taken from
 * the per-Ctid persistence base class. Update runs at construction, on authentication, on a change
 * of current trader account, and when the base class reports a memento change. It copies the
 * account fields into the memento, raises LoginChanged only when the login differs, and then
 * raises Updated. The public properties read the memento, so they keep returning the last stored
 * values while no trader account is current.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Persistence;
using Mobile.Domain.Persistence.Initialization;
using Mobile.Domain.User;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.ViewModels.Services;

[Export(InstanceKind.SingleInstancePerApp, typeof(ILastLoggedInUserInformationService))]
public sealed class LastLoggedInUserInformationService
	: PerCtidPersistenceServiceBase<LastLoggedInUserInformationMemento>,
		ILastLoggedInUserInformationService
{
	private readonly IServerConnectionStatusProvider _serverConnectionStatusProvider;

	private readonly ISharingStatusDetectionService _sharingStatusDetectionService;

	public LastLoggedInUserInformationService(
		IServerConnectionStatusProvider serverConnectionStatusProvider,
		ISharingStatusDetectionService sharingStatusDetectionService,
		LastLoggedInUserInformationPerCtidMemento memento,
		ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
		IMementoFactory mementoFactory)
		: base(memento, cIdMainConnectionStatusProvider, mementoFactory)
	{
		_serverConnectionStatusProvider = serverConnectionStatusProvider;
		_sharingStatusDetectionService = sharingStatusDetectionService;
		_serverConnectionStatusProvider.Authenticated += OnAuthenticated;
		_serverConnectionStatusProvider.CurrentTraderAccountChanged += OnCurrentTraderAccountChanged;
		// Fills the memento straight away when a trader account is already current, instead of
		// waiting for the first event.
		Update();
	}

	public string AccountName => MementoForCurrentUser.AccountName;

	public long? Login => MementoForCurrentUser.Login;

	public string DepositAssetClassName => MementoForCurrentUser.DepositAssetClassName;

	public EnvironmentType? EnvironmentType => MementoForCurrentUser.EnvironmentType;

	/// <summary>
	/// A missing stored value reads as false, unlike the other nullable properties, which pass null
	/// through.
	/// </summary>
	public bool IsSwapFree => MementoForCurrentUser.IsSwapFree ?? false;

	public AccountType? AccountType => MementoForCurrentUser.AccountType;

	public bool? IsLimittedRisk => MementoForCurrentUser.IsLimittedRisk;

	public AccountSharingStatus? SharingStatus => MementoForCurrentUser.SharingStatus;

	public string BrokerName => MementoForCurrentUser.BrokerName;

	public string BrokerTitle => MementoForCurrentUser.BrokerTitle;

	public string PlantId => MementoForCurrentUser.PlantId;

	public string Environment => MementoForCurrentUser.Environment;

	public AccountLifetimeType? AccountLifetimeType => MementoForCurrentUser.AccountLifetimeType;

	public event Action Updated;

	public event Action LoginChanged;

	private void OnCurrentTraderAccountChanged()
	{
		Update();
	}

	private void OnAuthenticated(AuthenticatedArgs obj)
	{
		Update();
	}

	private void Update()
	{
		var currentTraderAccount = _serverConnectionStatusProvider.CurrentTraderAccount;
		// With no current account the memento keeps its previous values and no event is raised.
		if (currentTraderAccount == null)
		{
			return;
		}

		// LoginChanged fires only when the stored login differs. For example, a stored null
		// against account login 12345 fires it, but a repeated update for the same login does not.
		// It fires before the remaining fields are written, so its handlers still see the previous
		// account's other values.
		var login = MementoForCurrentUser.Login;
		if (login != currentTraderAccount.TraderLogin)
		{
			MementoForCurrentUser.Login = currentTraderAccount.TraderLogin;
			LoginChanged?.Invoke();
		}

		MementoForCurrentUser.AccountName = currentTraderAccount.AccountName;
		MementoForCurrentUser.DepositAssetClassName = currentTraderAccount.DepositCurrency;
		MementoForCurrentUser.IsSwapFree = currentTraderAccount.IsSwapFree;
		// IsLive maps to Live and anything else to Demo. The namespace-qualified name is needed
		// because EnvironmentType alone refers to this class's property.
		MementoForCurrentUser.EnvironmentType = currentTraderAccount.IsLive ? Domain.Account.EnvironmentType.Live : Domain.Account.EnvironmentType.Demo;
		MementoForCurrentUser.IsLimittedRisk = currentTraderAccount.IsLimitedRisk;
		MementoForCurrentUser.AccountType = currentTraderAccount.AccountType;
		// Sharing status comes from the detection service, not from a field of the account.
		MementoForCurrentUser.SharingStatus = _sharingStatusDetectionService.GetStatus(currentTraderAccount);
		MementoForCurrentUser.BrokerName = currentTraderAccount.BrokerName;
		MementoForCurrentUser.BrokerTitle = currentTraderAccount.BrokerTitle;
		MementoForCurrentUser.PlantId = currentTraderAccount.PlantId;
		MementoForCurrentUser.Environment = currentTraderAccount.Environment;
		MementoForCurrentUser.AccountLifetimeType = currentTraderAccount.AccountLifetimeType;

		// Updated is raised after every field is written, even when none of the values changed.
		Updated.Raise();
	}

	protected override void OnMementoForCurrentUserChanged()
	{
		// When authenticated, Update refreshes the newly selected memento from the live account
		// and raises the events itself.
		if (_serverConnectionStatusProvider.State == ServerConnectionState.Authenticated)
		{
			Update();
			return;
		}

		// Otherwise the memento keeps what was stored for that user, and both events are raised so
		// that listeners read it again.
		LoginChanged.Raise();
		Updated.Raise();
	}

	public override void Dispose()
	{
		// Detaches the two handlers added in the constructor before the base class disposes.
		_serverConnectionStatusProvider.Authenticated -= OnAuthenticated;
		_serverConnectionStatusProvider.CurrentTraderAccountChanged -= OnCurrentTraderAccountChanged;

		base.Dispose();
	}
}
