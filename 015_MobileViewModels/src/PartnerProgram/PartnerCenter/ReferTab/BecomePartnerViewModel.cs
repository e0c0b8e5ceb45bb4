/*
 * Drives the request to become an introducing broker. It hides itself once the account is a
 * partner and describes the state of the request. Its command is enabled only for a live,
 * non-partner account that has not yet sent a request. Whether a request was sent is kept in a
 * memento dictionary keyed by account login, so each login has its own flag. A successful send
 * sets that flag, and both a send and an account info update refresh the calculated fields and the
 * command.
 */
using System;
using System.ComponentModel;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Partner;
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Promises;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Persistence.Mementoes;
using mStrings = Mobile.LocalizedStrings.MobileStrings;
using static Mobile.Domain.Account.EnvironmentType;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.ReferTab;

[Export(typeof(IBecomePartnerViewModel))]
public class BecomePartnerViewModel : ViewModel, IBecomePartnerViewModel
{
	private readonly IAnalyticService _analyticService;
	private readonly ICalculatedField<string> _descriptionField;
	private readonly IntroductionBrokerRequestMemento _introductionBrokerRequestMemento;
	private readonly ICalculatedField<bool> _isIBRequestSentField;
	private readonly ICalculatedField<bool> _isVisibleField;
	private readonly ISingleStatePopupNotificationFactory _popupNotificationFactory;
	private readonly IRequestPartnerStatusService _requestPartnerStatusService;
	private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

	public BecomePartnerViewModel(ITradingAccountInfoRepository tradingAccountInfoRepository,
		IMobileRelayCommandFactory mobileRelayCommandFactory,
		IRequestPartnerStatusService requestPartnerStatusService,
		ISingleStatePopupNotificationFactory popupNotificationFactory,
		IntroductionBrokerRequestMemento introductionBrokerRequestMemento,
		IAnalyticService analyticService)
	{
		_tradingAccountInfoRepository = tradingAccountInfoRepository;
		_requestPartnerStatusService = requestPartnerStatusService;
		_popupNotificationFactory = popupNotificationFactory;
		_introductionBrokerRequestMemento = introductionBrokerRequestMemento;
		_analyticService = analyticService;

		_tradingAccountInfoRepository.TradingAccountInfo.Updated += OnTradingAccountInfoUpdated;

		// Each calculated field is recomputed when its Refresh is called, and the handlers below
		// call Refresh on every input change.
		_isIBRequestSentField = this.CreateCalculatedField(nameof(IsIBRequestSent), GetIsIBRequestSent);

		_isVisibleField =
			this.CreateCalculatedField(nameof(IsVisible), () => !_tradingAccountInfoRepository.TradingAccountInfo.IsPartner);
		_descriptionField = this.CreateCalculatedField(nameof(Description), GetDescription);

		RequestCommand = mobileRelayCommandFactory.Create(SendRequest, CanRequestExecute);
	}

	public bool IsVisible => _isVisibleField.Value;

	public string Description => _descriptionField.Value;

	public bool IsIBRequestSent => _isIBRequestSentField.Value;

	public IMobileCommand RequestCommand { get; }

	/// <summary>
	/// A login with no entry counts as not requested, so a new login starts with the command
	/// enabled if the other conditions hold.
	/// </summary>
	private bool GetIsIBRequestSent() => _introductionBrokerRequestMemento.BecomeIntroductionBrokerRequested
											   .TryGetValue(_tradingAccountInfoRepository.TradingAccountInfo.Login, out bool result)
		? result
		: false;

	private void OnTradingAccountInfoUpdated()
	{
		ThreadAssert.IsMain();

		_isVisibleField.Refresh();

		RefreshIBAndDescriptionFields();
	}

	/// <summary>
	/// IsIBRequestSent is refreshed first because GetDescription and CanRequestExecute both read
	/// it. CanExecuteChanged is raised last so the command sees the new state.
	/// </summary>
	private void RefreshIBAndDescriptionFields()
	{
		_isIBRequestSentField.Refresh();
		_descriptionField.Refresh();
		RequestCommand.RaiseCanExecuteChanged();
	}

	private void SendRequest()
	{
		ThreadAssert.IsMain();

		// Only success stores the flag and shows the confirmation; failure shows a generic error.
		// The analytic event below is tracked on every call, whatever the server replies.
		_requestPartnerStatusService.Request()
									.OnSuccess(_ =>
									 {
										 SetBecomeIntroductionBrokerRequested();

										 ShowRequestSentConfirmationMessage();
									 })
									.OnFailure(ShowErrorMessage);

		_analyticService.Track(new PartnerRequestSentEvent());
	}

	/// <summary>
	/// The server result is not inspected, so every failure shows the same message.
	/// </summary>
	private void ShowErrorMessage(ServerResult result)
	{
		_popupNotificationFactory.CreateError(mStrings.Error, mStrings.ServiceIsNotAvailableAtThisMomentPleaseTryAgainLater)
								 .Show();
	}

	/// <summary>
	/// Marks this login as requested in the memento, then refreshes, so the description switches to
	/// pending and the command disables.
	/// </summary>
	private void SetBecomeIntroductionBrokerRequested()
	{
		_introductionBrokerRequestMemento.BecomeIntroductionBrokerRequested[
			_tradingAccountInfoRepository.TradingAccountInfo.Login] = true;

		RefreshIBAndDescriptionFields();
	}

	private void ShowRequestSentConfirmationMessage()
	{
		_popupNotificationFactory.CreateSuccess(mStrings.BecomeIntroductionBrokerViewModel_IntroductionBrokerRequestTitle,
				 mStrings.BecomeIntroductionBrokerViewModel_RequestToBrokerIsSentPleaseWaitForConfirmation)
								 .Show();
	}

	/// <summary>
	/// Example: a live account that is not a partner and has not sent a request can execute. A demo
	/// account, a sent request or partner status each disable the command.
	/// </summary>
	private bool CanRequestExecute() => _tradingAccountInfoRepository.TradingAccountInfo.Type == Live &&
										!IsIBRequestSent &&
										!_tradingAccountInfoRepository.TradingAccountInfo.IsPartner;

	/// <summary>
	/// A sent request takes precedence over the account type. Otherwise demo accounts get the
	/// request text plus the live-only note joined by a space, and live accounts get only the
	/// request text. Any other type throws ArgumentOutOfRangeException.
	/// </summary>
	private string GetDescription() => IsIBRequestSent
		? mStrings.BecomeIntroductionBrokerViewModel_YourRequestIsPendingApproval
		: _tradingAccountInfoRepository.TradingAccountInfo.Type switch
		{
			Demo =>
				$"{mStrings.BecomeIntroductionBrokerViewModel_RequestIntroductionBrokerStatus} {mStrings.BecomeIntroductionBrokerViewModel_WorksOnlyForLiveAccounts}",
			Live => mStrings.BecomeIntroductionBrokerViewModel_RequestIntroductionBrokerStatus,
			_ => throw new ArgumentOutOfRangeException()
		};

	/// <summary>
	/// Unhooks the account info handler and disposes the command before the base class.
	/// </summary>
	public override void Dispose()
	{
		_tradingAccountInfoRepository.TradingAccountInfo.Updated -= OnTradingAccountInfoUpdated;

		RequestCommand.Dispose();

		base.Dispose();
	}
}
