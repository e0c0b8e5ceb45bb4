/*
 * Builds a market-hours card for one symbol, holding three things: trading-session item view
 * models made from the symbol's trading intervals; up to three upcoming holidays from the
 * trading-sessions calculator; and last-trade and expiration date values when the symbol carries
 * SymbolFuturesSettings. A symbol change, arriving through the context event or OnUpdated,
 * rebuilds all of these. A date change, or the calculator becoming ready, rebuilds only the
 * holidays. Each rebuild swaps in a new backing list, disposes the old items, wraps the new list
 * with AsUIThreadCollection and raises property change. The factory shares its injected services
 * across every card it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.Domain.Time;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Instrumentation.ValueStorage;

namespace Mobile.ViewModels.Symbols.Info
{
	public class SymbolOverviewMarketHoursCardViewModel : ExpandableViewModel, ISymbolOverviewMarketHoursCardViewModel
	{
		/// <summary>
		/// At most three holidays are shown, taken from those the calculator reports within the
		/// next 30 days; both limits are applied in TryToGetHolidaysForTheNextDays.
		/// </summary>
		private const int VisibleHolidaysCount = 3;
		private const int VisibleHolidaysIntervalInDays = 30;

		private readonly IActiveStateClockService _activeStateClockService;
		private readonly ICalculatedField<ISymbolFuturesSettingsValueViewModel> _expirationDateField;
		private readonly ICalculatedField<bool> _hasHolidaysField;
		private readonly ICalculatedField<bool> _isVisibleField;
		private readonly ICalculatedField<ISymbolFuturesSettingsValueViewModel> _lastTradeDateField;
		private readonly ISymbolContext _symbolContext;
		private readonly Func<ISymbol, ISymbolHoliday, ISymbolHolidayViewModel> _symbolHolidayViewModelFactory;
		private readonly Func<ISymbol, ISymbolTradingInterval, ISymbolTradingIntervalViewModel> _tradingIntervalViewModelFactory;
		private readonly ITradingSessionsCalculator _tradingSessionsCalculator;
		/// <summary>
		/// The backing lists start empty so the first rebuild has nothing to dispose; later
		/// rebuilds replace them rather than mutate them.
		/// </summary>
		private List<ISymbolHolidayViewModel> _holidays = new List<ISymbolHolidayViewModel>(0);
		private List<ISymbolTradingIntervalViewModel> _tradingSessions = new List<ISymbolTradingIntervalViewModel>(0);

		public SymbolOverviewMarketHoursCardViewModel(
			ISymbolContext symbolContext,
			IValueStorageBase<bool> isExpandedStorage,
			Func<ISymbol, ISymbolTradingInterval, ISymbolTradingIntervalViewModel> tradingIntervalViewModelFactory,
			ISymbolFuturesSettingsViewModelFactory symbolFuturesSettingsViewModelFactory,
			Func<ISymbol, ISymbolHoliday, ISymbolHolidayViewModel> symbolHolidayViewModelFactory,
			IActiveStateClockService activeStateClockService,
			ITradingSessionsCalculator tradingSessionsCalculator) : base(isExpandedStorage)
		{
			_symbolContext = symbolContext;
			_tradingIntervalViewModelFactory = tradingIntervalViewModelFactory;
			_symbolHolidayViewModelFactory = symbolHolidayViewModelFactory;
			_activeStateClockService = activeStateClockService;
			_tradingSessionsCalculator = tradingSessionsCalculator;
			// Both collections are built before the calculated fields below, because the
			// HasHolidays and IsVisible lambdas read _holidays and _tradingSessions.
			TradeSessions = ReinitializeTradeSessions();
			Holidays = ReinitializeHolidays();
			_hasHolidaysField = CalculatedFields.CreateCalculatedField(this, nameof(HasHolidays), () => _holidays.Any());
			_lastTradeDateField = CalculatedFields.CreateCalculatedField(this, nameof(LastTradeDate),
				() =>
				{
					// The previous view model is disposed before a new one is produced; the ?. on
					// the field itself covers a run made while the field is still unassigned
					// during construction.
					_lastTradeDateField?.Value?.Dispose();
					// Only a SymbolFuturesSettings instance yields a value; a null or any other
					// settings type returns null, so LastTradeDate stays null for such symbols.
					if (_symbolContext.Value.FuturesSettings is not SymbolFuturesSettings)
					{
						return null;
					}

					return symbolFuturesSettingsViewModelFactory.CreateLastTradeDateTimeInMinutesViewModel(_symbolContext.Value);
				});
			_expirationDateField = CalculatedFields.CreateCalculatedField(this, nameof(ExpirationDate),
				() =>
				{
					_expirationDateField?.Value?.Dispose();
					if (_symbolContext.Value.FuturesSettings is not SymbolFuturesSettings)
					{
						return null;
					}

					return symbolFuturesSettingsViewModelFactory.CreateExpirationDateTimeInMinutesViewModel(_symbolContext.Value);
				});
			_isVisibleField = CalculatedFields.CreateCalculatedField(this, nameof(IsVisible), () => _tradingSessions.Any());
			
			// Handlers are attached last, after every list and field they touch exists.
			_symbolContext.ValueChanged += OnSymbolUpdated;
			_activeStateClockService.DateChanged += UpdateHolidays;
			_tradingSessionsCalculator.IsReadyChanged += OnTradingSessionsCalculatorIsReadyChanged;
		}

		public bool IsVisible => _isVisibleField.Value;
		public IUIThreadCollection<ISymbolTradingIntervalViewModel> TradeSessions { get; private set; }
		public ISymbolFuturesSettingsValueViewModel ExpirationDate => _expirationDateField.Value;
		public ISymbolFuturesSettingsValueViewModel LastTradeDate => _lastTradeDateField.Value;
		public IUIThreadCollection<ISymbolHolidayViewModel> Holidays { get; private set; }
		public bool HasHolidays => _hasHolidaysField.Value;

		public void OnUpdated()
		{
			OnSymbolUpdated();
		}

		private void OnTradingSessionsCalculatorIsReadyChanged()
		{
			// Only the switch to ready rebuilds holidays; switching back to not ready leaves the
			// current list as it is.
			if (!_tradingSessionsCalculator.IsReady)
			{
				return;
			}
			
			UpdateHolidays();
		}

		private void UpdateHolidays()
		{
			Holidays = ReinitializeHolidays();
			RaisePropertyChanged(nameof(Holidays));
			_hasHolidaysField.Refresh();
		}

		/// <summary>
		/// Full rebuild for a changed symbol: trade sessions and IsVisible first, then both futures
		/// dates, then holidays and HasHolidays.
		/// </summary>
		private void OnSymbolUpdated()
		{
			TradeSessions = ReinitializeTradeSessions();
			RaisePropertyChanged(nameof(TradeSessions));
			_isVisibleField.Refresh();
			_lastTradeDateField.Refresh();
			_expirationDateField.Refresh();
			Holidays = ReinitializeHolidays();
			RaisePropertyChanged(nameof(Holidays));
			_hasHolidaysField.Refresh();
		}
		
		private IUIThreadCollection<ISymbolTradingIntervalViewModel> ReinitializeTradeSessions()
		{
			var recreatedTradeSessions = _symbolContext.Value.TradingIntervals
				.Select(interval => _tradingIntervalViewModelFactory(_symbolContext.Value, interval))
				.ToList();
			var oldTradeSessions = _tradingSessions;
			// The field points at the new list before the old items are disposed, so
			// _tradingSessions never holds disposed items.
			_tradingSessions = recreatedTradeSessions;
			oldTradeSessions.DisposeAll();
			return _tradingSessions.AsUIThreadCollection();
		}
		
		private IUIThreadCollection<ISymbolHolidayViewModel> ReinitializeHolidays()
		{
			var recreatedHolidays = TryToGetHolidaysForTheNextDays()
				.Select(holiday => _symbolHolidayViewModelFactory(_symbolContext.Value, holiday))
				.ToList();
			var oldHolidays = _holidays;
			_holidays = recreatedHolidays;
			oldHolidays.DisposeAll();
			return _holidays.AsUIThreadCollection();
		}

		private IEnumerable<ISymbolHoliday> TryToGetHolidaysForTheNextDays()
		{
			// Returns empty until the calculator is ready; the IsReadyChanged handler rebuilds the
			// holidays once it is.
			if (!_tradingSessionsCalculator.IsReady)
			{
				return Array.Empty<ISymbolHoliday>();
			}
			
			var holidays = _tradingSessionsCalculator.GetHolidaysForTheNextDays(_symbolContext.Value, VisibleHolidaysIntervalInDays);
			// If the calculator returns five holidays in the next 30 days, only the first three
			// are kept; ToArray fixes the result before view models are created.
			return holidays.Take(VisibleHolidaysCount).ToArray();
		}

		public override void Dispose()
		{
			// Handlers are removed first so no event can rebuild the lists while they are being
			// disposed.
			_tradingSessionsCalculator.IsReadyChanged -= OnTradingSessionsCalculatorIsReadyChanged;
			
			_activeStateClockService.DateChanged -= UpdateHolidays;
			_symbolContext.ValueChanged -= OnSymbolUpdated;
			_lastTradeDateField.Value?.Dispose();
			_expirationDateField.Value?.Dispose();
			// Both the UI-thread wrapper and the items in the backing list are disposed, for
			// holidays and for sessions alike.
			Holidays.Dispose();
			_holidays.DisposeAll();
			TradeSessions.Dispose();
			_tradingSessions.DisposeAll();
			base.Dispose();
		}
	}
	
	[Export(typeof(ISymbolOverviewMarketHoursCardViewModelFactory))]
	public sealed class SymbolOverviewMarketHoursCardViewModelFactory : ISymbolOverviewMarketHoursCardViewModelFactory
	{
		private readonly IActiveStateClockService _activeStateClockService;
		private readonly ISymbolFuturesSettingsViewModelFactory _symbolFuturesSettingsViewModelFactory;
		private readonly Func<ISymbol, ISymbolHoliday, ISymbolHolidayViewModel> _symbolHolidayViewModelFactory;
		private readonly Func<ISymbol, ISymbolTradingInterval, ISymbolTradingIntervalViewModel> _tradingIntervalViewModelFactory;
		private readonly ITradingSessionsCalculator _tradingSessionsCalculator;

		public SymbolOverviewMarketHoursCardViewModelFactory(
			ISymbolFuturesSettingsViewModelFactory symbolFuturesSettingsViewModelFactory,
			Func<ISymbol, ISymbolTradingInterval, ISymbolTradingIntervalViewModel> tradingIntervalViewModelFactory,
			Func<ISymbol, ISymbolHoliday, ISymbolHolidayViewModel> symbolHolidayViewModelFactory,
			IActiveStateClockService activeStateClockService,
			ITradingSessionsCalculator tradingSessionsCalculator)
		{
			_symbolFuturesSettingsViewModelFactory = symbolFuturesSettingsViewModelFactory;
			_tradingIntervalViewModelFactory = tradingIntervalViewModelFactory;
			_symbolHolidayViewModelFactory = symbolHolidayViewModelFactory;
			_activeStateClockService = activeStateClockService;
			_tradingSessionsCalculator = tradingSessionsCalculator;
		}

		public ISymbolOverviewMarketHoursCardViewModel Create(ISymbolContext symbolContext)
		{
			// Each card gets its own expanded-state storage, created with true.
			var storage = DummyStorage<bool>.Create(true);
			return new SymbolOverviewMarketHoursCardViewModel(
				symbolContext,
				storage,
				_tradingIntervalViewModelFactory,
				_symbolFuturesSettingsViewModelFactory,
				_symbolHolidayViewModelFactory,
				_activeStateClockService,
				_tradingSessionsCalculator);
		}
	}
}
