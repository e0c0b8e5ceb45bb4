/*
 * Runs periodic persistence saves once quotes arrive while the system is ready. The first quote
 * received while the system is ready and the timer is idle starts a periodic timer at 500 ms. Each
 * tick switches the interval to one minute and requests a save, so the first save follows soon
 * after quotes begin and later saves come every minute. A NotReady notification stops the timer,
 * and the next quote that arrives while ready restarts it at the short interval.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Timers;
using Core.Tools.Timers.PowerConsumingTimer;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Persistence;
using Mobile.Infrastructure.Server.Symbol.Quotes;

namespace Mobile.Infrastructure.Services
{
	[Export]
	public class PersistenceAutomaticSaveService : IDisposable
	{
		private readonly IPersistenceService _persistenceService;
		private readonly ISpotQuoteReceiveClient _spotQuoteReceiveClient;
		private readonly ISystemReadyMonitor _systemReadyMonitor;
		private readonly IPowerConsumingMainThreadTimer _timer;

		public PersistenceAutomaticSaveService(
			ISystemReadyMonitor systemReadyMonitor,
			ISpotQuoteReceiveClient spotQuoteClient,
			IPowerConsumingMainThreadTimerFactory timerFactory,
			IPersistenceService persistenceService)
		{
			ThreadAssert.IsMain();

			_systemReadyMonitor = systemReadyMonitor;
			_spotQuoteReceiveClient = spotQuoteClient;
			_persistenceService = persistenceService;

			_timer = timerFactory.Create(ScheduleMode.Periodic);

			_spotQuoteReceiveClient.QuoteReceived += OnQuotesReceived;
			_timer.Tick += OnTick;

			_systemReadyMonitor.NotReady += OnSystemReadyMonitorNotReady;
		}

		private void OnSystemReadyMonitorNotReady()
		{
			_timer.Stop();
		}

		private void OnQuotesReceived(Mobile.Domain.Symbols.Quotes.ISpotQuote spotQuote)
		{
			// Quotes that arrive while the timer runs are ignored, so the 500 ms start happens
			// only on the first quote after a stop.
			if (_timer.IsStarted)
			{
				return;
			}

			if (_systemReadyMonitor.IsReady)
			{
				StartTimer();
			}
		}

		private void StartTimer()
		{
			_timer.Interval = 500.Milliseconds();
			_timer.Start();
		}

		private void OnTick()
		{
			_timer.Interval = 1.Minute();
			_persistenceService.SaveAsync("OnTick");
		}

		public void Dispose()
		{
			_timer.Tick -= OnTick;
			_spotQuoteReceiveClient.QuoteReceived -= OnQuotesReceived;
			_systemReadyMonitor.NotReady -= OnSystemReadyMonitorNotReady;

			_timer.Dispose();
		}
	}
}
