using System;
using Core.Container;
using Core.Tools.Timers.ActiveStateMainThreadTimer;
using Mobile.Domain.MaintenanceMode;
using Mobile.Domain.Time;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.MaintenanceMode
{
    /// <summary>
    /// Full-screen notice shown while the platform is in maintenance, with a countdown to its
    /// announced end that is refreshed every second. MaintenanceNavigationAutoStartupService pushes
    /// and closes it.
    /// </summary>
    [Export(InstanceKind.PerDependency, typeof(MaintenanceModeViewModel), typeof(IMaintenanceModeViewModel))]
    public sealed class MaintenanceModeViewModel : ViewModel, IMaintenanceModeViewModel
    {
        private static readonly TimeSpan RefreshInterval = TimeSpan.FromSeconds(1);

        private readonly ILocalTimeService _localTimeService;
        private readonly IMaintenanceModeInfoService _maintenanceModeInfoService;
        private readonly ITimeService _timeService;
        private readonly IActiveStateMainThreadTimer _timer;
        private TimeSpan _timeLeft;

        public MaintenanceModeViewModel(IMaintenanceModeInfoService maintenanceModeInfoService,
                                        ITimeService timeService,
                                        ILocalTimeService localTimeService,
                                        IActiveStateMainThreadTimerFactory activeStateMainThreadTimerFactory)
        {
            _maintenanceModeInfoService = maintenanceModeInfoService;
            _timeService = timeService;
            _localTimeService = localTimeService;

            _timer = activeStateMainThreadTimerFactory.Create();
            _timer.Interval = RefreshInterval;
            _timer.Tick += UpdateTimeLeft;
            _maintenanceModeInfoService.MaintenanceModeChanged += OnMaintenanceModeChanged;

            UpdateTimeLeft();
            _timer.Start();
        }

        public int Hour => (int)_timeLeft.TotalHours;

        public int Minute => _timeLeft.Minutes;

        public int Second => _timeLeft.Seconds;

        public string MaintenanceMessage => MobileStrings.MaintenanceModeMessage;

        public string AnalyticScreenId => AnalyticScreen.MaintenanceMode;

        /// <summary>
        /// Back is swallowed: the screen stays until maintenance ends and the auto-startup service
        /// closes it.
        /// </summary>
        public void HandleBackPressed()
        {
        }

        private void OnMaintenanceModeChanged(Mobile.Domain.MaintenanceMode.MaintenanceMode maintenanceMode) => UpdateTimeLeft();

        /// <summary>
        /// Time left until the announced end, by server time when known; zero when the end has
        /// passed or is not announced.
        /// </summary>
        private void UpdateTimeLeft()
        {
            var maintenanceDateEnd = _maintenanceModeInfoService.MaintenanceMode.MaintenanceDateEnd;
            var now = _timeService.ServerUtcNow ?? _localTimeService.LocalUtcNow;
            var timeLeft = maintenanceDateEnd.HasValue && maintenanceDateEnd.Value > now
                ? maintenanceDateEnd.Value - now
                : TimeSpan.Zero;
            // Whole seconds, so the countdown changes once per tick.
            timeLeft = TimeSpan.FromSeconds(Math.Ceiling(timeLeft.TotalSeconds));
            if (timeLeft == _timeLeft)
            {
                return;
            }

            var previous = _timeLeft;
            _timeLeft = timeLeft;
            if ((int)previous.TotalHours != Hour)
            {
                RaisePropertyChanged(nameof(Hour));
            }

            if (previous.Minutes != Minute)
            {
                RaisePropertyChanged(nameof(Minute));
            }

            if (previous.Seconds != Second)
            {
                RaisePropertyChanged(nameof(Second));
            }
        }

        public override void Dispose()
        {
            _maintenanceModeInfoService.MaintenanceModeChanged -= OnMaintenanceModeChanged;
            _timer.Tick -= UpdateTimeLeft;
            _timer.Dispose();
            base.Dispose();
        }
    }
}
