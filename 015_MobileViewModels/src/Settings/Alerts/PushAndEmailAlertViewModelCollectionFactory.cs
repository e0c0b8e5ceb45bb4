/*
 * Builds the view models for the push and e-mail alert settings from the alert and margin-call
 * repositories. Readiness mirrors a monitor over those two repositories and is updated on its
 * change event. CreateAlerts walks a fixed list of alert types in display order, adding a view
 * model for each type the repository has and collecting those it lacks. It logs a warning when any
 * type other than DailyAccountStatus is missing. CreateMarginCallAlerts builds one view model per
 * allowed margin-call level whose alert exists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using JetBrains.Annotations;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Extensions;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Settings.Alerts;

[Export(typeof(IPushAndEmailAlertViewModelCollectionFactory))]
public class PushAndEmailAlertViewModelCollectionFactory : ReadyStatusProviderBase, IPushAndEmailAlertViewModelCollectionFactory
{

	public PushAndEmailAlertViewModelCollectionFactory(
		IBuildConfiguration elronexBuildConfiguration,
		Func<IEmailStatementSettingViewModel> emailStatementAlertViewModelFactory,
		ICIdEmailAlertRepository cIdEmailAlertRepository,
		IMarginCallAlertLevelsProvider marginCallAlertLevelsProvider,
		IPushAndEmailAlertViewModelFactory pushAndEmailAlertViewModelFactory,
		ICIdMarginCallRepository cIdMarginCallRepository,
		IReadyStatusMonitorFactory readyStatusMonitorFactory)
	{
		_elronexBuildConfiguration = elronexBuildConfiguration;
		_pushAndEmailAlertViewModelFactory = pushAndEmailAlertViewModelFactory;
		_emailStatementAlertViewModelFactory = emailStatementAlertViewModelFactory;
		_cIdEmailAlertRepository = cIdEmailAlertRepository;
		_marginCallAlertLevelsProvider = marginCallAlertLevelsProvider;
		_cIdMarginCallRepository = cIdMarginCallRepository;
		// The monitor is built over the margin-call and e-mail alert repositories. UpdateIsReady
		// is called once right away, so IsReady holds the current state before any change event
		// arrives.
		_readyStatusMonitor = readyStatusMonitorFactory.Create(_cIdMarginCallRepository, cIdEmailAlertRepository);
		_readyStatusMonitor.IsReadyChanged += UpdateIsReady;
		UpdateIsReady();
	}

	public IReadOnlyCollection<IEmailAlertViewModel> CreateAlerts()
	{
		var (resultAlerts, missingAlertTypes) = TryCreateAlertsInternal();
		if (missingAlertTypes.Count > 0)
		{
			// A warning is logged only if something other than DailyAccountStatus is missing, and
			// it then names the whole list. Example: if StopOut and DailyAccountStatus are
			// missing, both are logged; if only DailyAccountStatus is missing, nothing is logged.
			if (missingAlertTypes.Any(alertType => alertType != EmailAlertType.DailyAccountStatus))
			{
				_logger.Warn($"Could not find following alerts: {missingAlertTypes.JoinToString(", ")}");
			}
		}

		return resultAlerts;
	}

	public IReadOnlyCollection<IMarginCallEmailAlertViewModel> CreateMarginCallAlerts()
	{
		// Levels whose alert type is not in the e-mail alert repository yield null and are dropped
		// by ExceptNull, so the result may be shorter than the list of allowed indexes.
		return _marginCallAlertLevelsProvider
			.GetAllowedIndexes()
			.Select(TryToCreateMarginCallAlertViewModel)
			.ExceptNull()
			.ToArray();
	}

	private void UpdateIsReady()
	{
		IsReady = _readyStatusMonitor.IsReady;
	}

	[CanBeNull]
	private IMarginCallEmailAlertViewModel TryToCreateMarginCallAlertViewModel(int index)
	{
		var alertType = _marginCallAlertLevelsProvider.GetEmailAlertTypeByIndex(index);
		if (!TryFindEmailAlert(alertType, out var alert))
		{
			return null;
		}

		// Assumes the margin-call repository holds a notification for every type found in the
		// e-mail alert repository; First throws InvalidOperationException otherwise.
		var notification = _cIdMarginCallRepository.Notifications
			.First(n => n.NotificationType == alertType);
		// The title is a delegate, so the localized format string and the notification's threshold
		// are read each time it is called.
		return _pushAndEmailAlertViewModelFactory.CreateMarginCallAlertViewModel(
			notification,
			alert,
			() => string.Format(MobileStrings.EmailAlertsSetings_MarginCall_0, notification.MarginLevelThreshold));
	}

	/// <summary>
	/// The order of calls below is the order of the returned list: LanmeTor, StopLoss,
	/// PendingOrderFilled, StopOut, deposits and withdrawals (unless the broker is Elronex), the
	/// statement setting, PriceAlerts, DailyAccountStatus, BrokerNotifications.
	/// </summary>
	private (IReadOnlyCollection<IEmailAlertViewModel> Result, IReadOnlyCollection<EmailAlertType> MissingAlertTypes) TryCreateAlertsInternal()
	{
		var alertViewModels = new List<IEmailAlertViewModel>();
		var missingAlertTypes = new List<EmailAlertType>();

		CreatePushAndEmailAlertViewModel(
			alertViewModels,
			missingAlertTypes,
			() => MobileStrings.EmailAlerts_LanmeTor,
			EmailAlertType.LanmeTor);
		CreatePushAndEmailAlertViewModel(
			alertViewModels,
			missingAlertTypes,
			() => MobileStrings.EmailAlerts_StopLoss,
			EmailAlertType.StopLoss);
		CreatePushAndEmailAlertViewModel(
			alertViewModels,
			missingAlertTypes,
			() => MobileStrings.PendingOrderFilled,
			EmailAlertType.PendingOrderFilled);
		// StopOut and DailyAccountStatus use dedicated factory methods without a title delegate,
		// but they still record themselves as missing when absent.
		if (TryFindEmailAlert(EmailAlertType.StopOut, out var stopOutEmailAlert))
		{
			alertViewModels.Add(_pushAndEmailAlertViewModelFactory.CreateStopOutAlertViewModel(stopOutEmailAlert));
		}
		else
		{
			missingAlertTypes.Add(EmailAlertType.StopOut);
		}

		// For the Elronex broker, deposits and withdrawals are left out without being recorded as
		// missing, so no warning is logged for them.
		if (!_elronexBuildConfiguration.IsElronexBroker)
		{
			CreatePushAndEmailAlertViewModel(
				alertViewModels,
				missingAlertTypes,
				() => MobileStrings.EmailAlerts_DepositsWithdrawals,
				EmailAlertType.DepositsAndWithdrawals);
		}

		//The statement alert is manually created
		alertViewModels.Add(_emailStatementAlertViewModelFactory());

		//These are all remaining alert types
		CreatePushAndEmailAlertViewModel(
			alertViewModels,
			missingAlertTypes,
			() => MobileStrings.PriceAlertsSentenceCap,
			EmailAlertType.PriceAlerts);

		if (TryFindEmailAlert(EmailAlertType.DailyAccountStatus, out var dailyAccountStatusEmailAlert))
		{
			alertViewModels.Add(_pushAndEmailAlertViewModelFactory.CreateDailyAccountStatusAlertViewModel(dailyAccountStatusEmailAlert));
		}
		else
		{
			missingAlertTypes.Add(EmailAlertType.DailyAccountStatus);
		}
		CreatePushAndEmailAlertViewModel(
			alertViewModels,
			missingAlertTypes,
			() => MobileStrings.BrokerNotifications,
			EmailAlertType.BrokerNotifications);

		return (alertViewModels, missingAlertTypes);
	}

	/// <summary>
	/// Appends either a titled view model or the alert type to the missing list; exactly one of the
	/// two lists grows per call.
	/// </summary>
	private void CreatePushAndEmailAlertViewModel(
		ICollection<IEmailAlertViewModel> alertViewModels,
		List<EmailAlertType> missingAlertTypes,
		Func<string> titleGetter,
		EmailAlertType alertType)
	{
		if (TryFindEmailAlert(alertType, out var emailAlert))
		{
			alertViewModels.Add(_pushAndEmailAlertViewModelFactory.CreateAlertViewModel(emailAlert, titleGetter));
		}
		else
		{
			missingAlertTypes.Add(alertType);
		}
	}

	/// <summary>
	/// The attribute tells the nullable checker that alert is non-null whenever true is returned.
	/// </summary>
	private bool TryFindEmailAlert(EmailAlertType alertType, [NotNullWhen(true)] out ICIdEmailAlert alert)
	{
		return _cIdEmailAlertRepository.TryGetEmailAlert(alertType, out alert);
	}

	/// <summary>
	/// Detaches UpdateIsReady before disposing the monitor.
	/// </summary>
	public void Dispose()
	{
		_readyStatusMonitor.IsReadyChanged -= UpdateIsReady;
		_readyStatusMonitor.Dispose();
	}

	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PushAndEmailAlertViewModelCollectionFactory));
	private readonly ICIdEmailAlertRepository _cIdEmailAlertRepository;
	private readonly ICIdMarginCallRepository _cIdMarginCallRepository;
	private readonly Func<IEmailStatementSettingViewModel> _emailStatementAlertViewModelFactory;
	private readonly IBuildConfiguration _elronexBuildConfiguration;
	private readonly IMarginCallAlertLevelsProvider _marginCallAlertLevelsProvider;
	private readonly IPushAndEmailAlertViewModelFactory _pushAndEmailAlertViewModelFactory;
	private readonly IReadyStatusMonitor _readyStatusMonitor;
}
