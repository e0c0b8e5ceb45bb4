/*
 * Holds the main menu's opened and enabled flags behind one lock, logs every set, and announces
 * each actual change through the main-thread dispatcher. Opening is refused while the menu is
 * disabled, but disabling does not close a menu that is already open.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.ViewModels.Services
{
	[Export(InstanceKind.SingleInstancePerApp, typeof(IMainMenuVisibilityService))]
	public class MainMenuVisibilityService : IMainMenuVisibilityService
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MainMenuVisibilityService));

		private readonly IMainThreadDispatcher _mainThreadDispatcher;

		private readonly object _lockObject = new object();

		private bool _isOpened;

		private bool _isEnabled = true;

		public MainMenuVisibilityService(IMainThreadDispatcher mainThreadDispatcher)
		{
			_mainThreadDispatcher = mainThreadDispatcher;
		}

		public event Action IsOpenedChangedInMainThread;

		public event Action IsEnabledChangedInMainThread;

		public bool IsOpened
		{
			get
			{
				lock (_lockObject)
				{
					return _isOpened;
				}
			}
			set
			{
				lock (_lockObject)
				{
					_logger.Info($"Set is opened {value}, current {_isOpened}");
					// Setting an equal value returns early with no event. The nested IsOpened read
					// re-enters the same lock, which Monitor allows on the same thread.
					if (IsOpened == value)
					{
						return;
					}

					// Closing is always allowed, but an attempt to open while disabled is dropped
					// with no event.
					if (value && !IsEnabled)
					{
						_logger.Info("Set open while disabled");
						return;
					}

					_isOpened = value;
				}

				// The event is dispatched after the lock is released, so its handlers do not run
				// while the lock is held.
				_mainThreadDispatcher.TryExecuteSyncOrSchedule(() => IsOpenedChangedInMainThread.Raise(), nameof(IsOpenedChangedInMainThread), PublicCancellationToken.None);
			}
		}

		public bool IsEnabled
		{
			get
			{
				lock (_lockObject)
				{
					return _isEnabled;
				}
			}
			set
			{
				lock (_lockObject)
				{
					_logger.Info($"Set is enabled {value}, current {_isEnabled}");
					if (_isEnabled == value)
					{
						return;
					}

					_isEnabled = value;
				}

				// As with IsOpened, only a real change reaches the dispatcher.
				_mainThreadDispatcher.TryExecuteSyncOrSchedule(() => IsEnabledChangedInMainThread.Raise(), nameof(IsEnabledChangedInMainThread), PublicCancellationToken.None);
			}
		}
	}
}
