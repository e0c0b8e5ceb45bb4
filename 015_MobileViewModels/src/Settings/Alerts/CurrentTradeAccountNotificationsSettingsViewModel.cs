/*
 * Holds the alert settings for the current trade account: two lists of alert view models produced
 * by a collection factory, plus an account selector. The lists are rebuilt in the constructor and
 * each time the factory raises IsReadyChanged. Every rebuild first disposes and clears the old
 * lists, and fills them again only when the factory reports IsReady. ShowMarginCallsTitle is
 * refreshed from the MarginCallAlerts setter, so it turns false whenever that list is null or
 * empty.
 */
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Settings.Alerts
{
	[Export(InstanceKind.Transient, typeof(ICurrentTradeAccountNotificationsSettingsViewModel))]
	public class CurrentTradeAccountNotificationsSettingsViewModel : ViewModel, ICurrentTradeAccountNotificationsSettingsViewModel
	{
		private readonly IPushAndEmailAlertViewModelCollectionFactory _pushAndEmailAlertViewModelCollectionFactory;
		private readonly ICalculatedField<bool> _showMarginCallsTitle;
		private System.Collections.Generic.IEnumerable<IEmailAlertViewModel> _alerts;
		private System.Collections.Generic.IEnumerable<IMarginCallEmailAlertViewModel> _marginCallAlerts;

		public CurrentTradeAccountNotificationsSettingsViewModel(
			IPushAndEmailAlertViewModelCollectionFactory pushAndEmailAlertViewModelCollectionFactory,
			Mobile.ViewModels.Accounts.Selector.ILinkedAccountsSelectorViewModelFactory linkedAccountsSelectorViewModelFactory)
		{
			_pushAndEmailAlertViewModelCollectionFactory = pushAndEmailAlertViewModelCollectionFactory;
			_pushAndEmailAlertViewModelCollectionFactory.IsReadyChanged += TryToRecreatePushAndEmailAlertsViewModel;
			_showMarginCallsTitle = CalculatedFields.CreateCalculatedField(
				this,
				nameof(ShowMarginCallsTitle),
				() => MarginCallAlerts != null && MarginCallAlerts.Any());
			TradeAccountsViewModel = linkedAccountsSelectorViewModelFactory.Create(
				Mobile.ViewModels.Accounts.Selector.AccountSelectorFilterType.AllAccounts);
			TryToRecreatePushAndEmailAlertsViewModel();
		}

		public Mobile.ViewModels.Accounts.Selector.ILinkedAccountsSelectorViewModel TradeAccountsViewModel { get; }

		public System.Collections.Generic.IEnumerable<IEmailAlertViewModel> Alerts
		{
			get => _alerts;
			private set
			{
				// Assigning the same reference again raises no PropertyChanged.
				if (Equals(_alerts, value))
				{
					return;
				}

				_alerts = value;
				RaisePropertyChanged(nameof(Alerts));
			}
		}

		public System.Collections.Generic.IEnumerable<IMarginCallEmailAlertViewModel> MarginCallAlerts
		{
			get => _marginCallAlerts;
			private set
			{
				if (Equals(_marginCallAlerts, value))
				{
					return;
				}

				_marginCallAlerts = value;
				RaisePropertyChanged(nameof(MarginCallAlerts));
				// Refreshing here keeps ShowMarginCallsTitle in step with every assignment,
				// including the null set by DisposeAlerts.
				_showMarginCallsTitle.Refresh();
			}
		}

		public bool ShowMarginCallsTitle => _showMarginCallsTitle.Value;

		private void TryToRecreatePushAndEmailAlertsViewModel()
		{
			// Old alerts are disposed even when the factory is not ready, so a not-ready state
			// leaves both lists null and the margin call title hidden.
			DisposeAlerts();

			if (!_pushAndEmailAlertViewModelCollectionFactory.IsReady)
			{
				return;
			}

			Alerts = _pushAndEmailAlertViewModelCollectionFactory.CreateAlerts();
			MarginCallAlerts = _pushAndEmailAlertViewModelCollectionFactory.CreateMarginCallAlerts();
		}

		private void DisposeAlerts()
		{
			Alerts?.DisposeAll();
			MarginCallAlerts?.DisposeAll();

			// Setting the lists to null after disposal raises PropertyChanged, so bindings drop
			// the disposed items.
			Alerts = null;
			MarginCallAlerts = null;
		}

		public override void Dispose()
		{
			_pushAndEmailAlertViewModelCollectionFactory.IsReadyChanged -= TryToRecreatePushAndEmailAlertsViewModel;
			DisposeAlerts();
			TradeAccountsViewModel.Dispose();
			base.Dispose();
		}
	}
}
