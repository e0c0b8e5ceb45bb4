/*
 * Holds the show-status-panel setting for the main thread and keeps a separate copy for the UI
 * thread, serving both the reporter and the receiver interfaces from one shared instance.
 * SetShowStatusPanelSetting writes the memento on the main thread, queues an update of the
 * UI-thread copy through the dispatcher, and raises ShowStatusPanelSettingChanged. Main-thread
 * readers read the memento directly.
 */
using Core.Container;
using Core.Tools;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Persistence.Mementoes;
using System;
using System.Threading;

namespace Mobile.ViewModels.Controls.BalanceLine
{
	[Export(InstanceKind.SingleInstance, typeof(IBalanceLineShowStatusPanelSettingReceiverService), typeof(IBalanceLineShowStatusPanelSettingReporterService))]
	public class BalanceLineShowStatusPanelSettingReporterService : IBalanceLineShowStatusPanelSettingReporterService, IBalanceLineShowStatusPanelSettingReceiverService
	{
		private readonly StatusPanelMemento _statusPanelMemento;
		private readonly IUIThreadDispatcher _uiThreadDispatcher;
		private bool _showStatusPanelSettingUi;

		public BalanceLineShowStatusPanelSettingReporterService(StatusPanelMemento statusPanelMemento, IUIThreadDispatcher uiThreadDispatcher)
		{
			_statusPanelMemento = statusPanelMemento;
			_uiThreadDispatcher = uiThreadDispatcher;
			_showStatusPanelSettingUi = statusPanelMemento.ShowStatusPanelSetting;
		}

		public void SetShowStatusPanelSetting(bool value)
		{
			ThreadAssert.IsMain();

			// Setting the value the memento already holds does nothing: there is no dispatch and
			// no event.
			if (_statusPanelMemento.ShowStatusPanelSetting == value)
			{
				return;
			}

			_statusPanelMemento.ShowStatusPanelSetting = value;

			// The UI-thread copy is updated later, at high priority. Right after this call it can
			// still hold the old value while the main-thread getter already returns the new one.
			_uiThreadDispatcher.ExecuteAsync(() => ShowStatusPanelSettingUiThread = value,
				nameof(BalanceLineShowStatusPanelSettingReporterService) + '.' + nameof(SetShowStatusPanelSetting), DispatcherPriority.High, CancellationToken.None);

			// The event is raised on the main thread straight away, without waiting for the
			// dispatched update.
			ShowStatusPanelSettingChanged.Raise();
		}

		public bool ShowStatusPanelSetting
		{
			get
			{
				ThreadAssert.IsMain();
				return _statusPanelMemento.ShowStatusPanelSetting;
			}
		}

		/// <summary>
		/// A UI-thread copy that changes only through dispatched calls from
		/// SetShowStatusPanelSetting. It starts as the value the memento holds at construction.
		/// </summary>
		public bool ShowStatusPanelSettingUiThread
		{
			get => _showStatusPanelSettingUi;
			private set
			{
				ThreadAssert.IsUI();
				_showStatusPanelSettingUi = value;
			}
		}

		public event Action ShowStatusPanelSettingChanged;
	}
}
