/*
 * Reports whether the account margin level is below 100, with hysteresis. A calculated-info update
 * that shows a low level invalidates a false value at once. A return to normal is only acted on
 * after the level has stayed at or above 100 for 60 seconds, checked on each clock tick. Dispose
 * removes both subscriptions.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Time;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Assets.DepositAsset
{
	[Export(typeof(IAccountMarginLevelIsLowValueSource), InstanceKind.InstancePerDependency)]
	public class AccountMarginLevelIsLowValueSource : ValueSourcePerDependency<bool>, IAccountMarginLevelIsLowValueSource
	{
		private const int LowMarginLevel = 100;
		private static readonly TimeSpan _minTimeForNormalLevel = 60.Seconds();
		private readonly IAccountCalculatedInfoProvider _accountCalculatedInfoProvider;
		private readonly IActiveStateClockService _activeStateClockService;
		private readonly SecondPassedEventListener _secondPassedEventListener;
		private readonly ITimeService _timeService;
		/// <summary>
		/// Server time when the margin was first seen normal while the value was still true;
		/// cleared by any update showing a low level, so the 60-second window starts over.
		/// </summary>
		private DateTime? _normalLevelStartTime;

		public AccountMarginLevelIsLowValueSource(IAccountCalculatedInfoProvider accountCalculatedInfoProvider, ITimeService timeService, IActiveStateClockService activeStateClockService)
		{
			_accountCalculatedInfoProvider = accountCalculatedInfoProvider;
			_timeService = timeService;
			_activeStateClockService = activeStateClockService;

			_secondPassedEventListener = new SecondPassedEventListener(OnSecondPassed);

			_accountCalculatedInfoProvider.Updated += OnCalculatedInfoUpdated;
			_activeStateClockService.SecondPassedEvent.AddListener(_secondPassedEventListener);
		}

		private void OnCalculatedInfoUpdated()
		{
			if (!CalculateIsMarginLow())
			{
				return;
			}

			_normalLevelStartTime = null;

			// Only a false-to-true change needs invalidating; when already true, restarting the
			// window is enough.
			if (Value == false)
			{
				Invalidate();
			}
		}

		protected override bool CalculateValue()
		{
			return CalculateIsMarginLow();
		}

		private bool CalculateIsMarginLow()
		{
			// Strict comparison: a level of exactly 100 counts as normal.
			return _accountCalculatedInfoProvider.MarginLevel < LowMarginLevel;
		}

		private void OnSecondPassed()
		{
			if (Value == false)
			{
				return;
			}

			if (CalculateIsMarginLow())
			{
				return;
			}

			if (_normalLevelStartTime.HasValue == false)
			{
				_normalLevelStartTime = _timeService.ServerUtcNow;
			}

			// Example: if the level is first seen normal at server time T, the first tick at or
			// after T + 60 s invalidates; the start time is never null here because it was set
			// just above.
			DateTime? ehh = _normalLevelStartTime + _minTimeForNormalLevel;
			if (ehh <= _timeService.ServerUtcNow)
			{
				Invalidate();
			}
		}

		public override void Dispose()
		{
			_activeStateClockService.SecondPassedEvent.RemoveListener(_secondPassedEventListener);
			_accountCalculatedInfoProvider.Updated -= OnCalculatedInfoUpdated;
			base.Dispose();
		}
	}
}
