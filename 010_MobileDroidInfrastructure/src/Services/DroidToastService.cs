using Android.App;
using Android.Widget;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Services;

namespace Mobile.Droid.Infrastructure.Services
{
	/// <summary>
	/// Shows Android toasts, one at a time: a new toast replaces the one still on screen. Once turned
	/// off for UI tests no toast is shown for the rest of the process.
	/// </summary>
	[Export(InstanceKind.Singleton,
		typeof(IToastService))]
	public class DroidToastService : IToastService
	{
		private readonly IBuildConfiguration _buildConfiguration;
		private readonly IUIThreadDispatcher _uiThreadDispatcher;
		private Toast _currentToast;
		private bool _isTurnedOff;

		public DroidToastService(IBuildConfiguration buildConfiguration, IUIThreadDispatcher uiThreadDispatcher)
		{
			_buildConfiguration = buildConfiguration;
			_uiThreadDispatcher = uiThreadDispatcher;
		}

		public void ShowSingleToastIfTestToolsEnabled(string message)
		{
			if (!_buildConfiguration.ShowTestTools)
				return;

			ShowSingleToast(message);
		}

		public void ShowSingleToast(string message)
		{
			if (_isTurnedOff || string.IsNullOrEmpty(message))
				return;

			_uiThreadDispatcher.TryExecuteSyncOrSchedule(() => Show(message), nameof(DroidToastService));
		}

		public void TurnOffForUITests()
		{
			_isTurnedOff = true;
			_uiThreadDispatcher.TryExecuteSyncOrSchedule(CancelCurrent, nameof(DroidToastService));
		}

		private void Show(string message)
		{
			if (_isTurnedOff)
				return;

			CancelCurrent();
			_currentToast = Toast.MakeText(Android.App.Application.Context, message, ToastLength.Long);
			_currentToast.Show();
		}

		private void CancelCurrent()
		{
			_currentToast?.Cancel();
			_currentToast = null;
		}
	}
}
