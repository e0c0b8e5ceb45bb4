/*
 * Keeps a cached set of account figures (equity, free margin, active bonus, margin level, profits,
 * cash equity and amount available for withdrawal) built from the trading account info and the
 * position profit monitor. The constructor subscribes to profit changes, readiness changes,
 * used-margin changes and the account info updated event, and every one of them leads to a full
 * recalculation of all figures. Updated is raised only when at least one compared figure differs
 * from its previous value. Dispose detaches the same four subscriptions.
 */
using Core.Container;
using Core.Tools.Extensions;
using JetBrains.Annotations;
using Mobile.Domain.Account;
using Core.Tools.Application.Instrumentation.Performance;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Listeners;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Infrastructure.Server.Repositories;

[UsedImplicitly]
[Export(typeof(IAccountCalculatedInfoProvider))]
public class AccountCalculatedInfoProvider : IAccountCalculatedInfoProvider
{
	public event Action Updated;

	private readonly IMarginCalculationService _marginCalculationService;
	private readonly IPositionProfitMonitor _positionProfitMonitor;
	private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

	public AccountCalculatedInfoProvider([NotNull] ITradingAccountInfoRepository tradingAccountInfoRepository,
		IMarginCalculationService marginCalculationService, [NotNull] IPositionProfitMonitor positionProfitMonitor)
	{
		_tradingAccountInfoRepository = tradingAccountInfoRepository;
		_marginCalculationService = marginCalculationService;
		_positionProfitMonitor = positionProfitMonitor;

		// Each handler here recalculates everything; there is no partial update for a single
		// source.
		_positionProfitMonitor.Changed += InvalidateInfo;

		_tradingAccountInfoRepository.IsReadyChanged += InvalidateInfo;
		_tradingAccountInfoRepository.TradingAccountInfo.UsedMarginChanged += InvalidateInfo;
		// Registers this instance as a listener; OnUpdated forwards to the same recalculation as
		// the events above.
		_tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.AddListener(this);

		// When the repository is not ready yet, all figures keep their defaults (zero, MarginLevel
		// null) until IsReadyChanged triggers the first calculation.
		if (_tradingAccountInfoRepository.IsReady)
		{
			StartupPerformanceService.Instance.Measure(InvalidateInfo, null, PerformanceEventLevel.Critical,
				PerformanceEventKind.Load);
		}
	}

	public decimal Equity { get; private set; }

	public decimal FreeMargin { get; private set; }

	public decimal ActiveBonus { get; private set; }

	public decimal? MarginLevel { get; private set; }

	public decimal NetProfit { get; private set; }

	public decimal GrossProfit { get; private set; }

	public decimal CashEquity { get; private set; }

	public decimal AvailableForWithdrawal { get; private set; }
	
	public void OnUpdated()
	{
		InvalidateInfo();
	}

	private void InvalidateInfo()
	{
		RecalculateValues();
	}

	private void RecalculateValues()
	{
		// Old values are captured so the comparison at the end can decide whether Updated must be
		// raised.
		var oldEquity = Equity;
		var oldFreeMargin = FreeMargin;
		var oldActiveBonus = ActiveBonus;
		var oldMarginLevel = MarginLevel;
		var oldNetProfit = NetProfit;
		var oldGrossProfit = GrossProfit;
		var oldAvailable = AvailableForWithdrawal;

		var tradingAccountInfo = _tradingAccountInfoRepository.TradingAccountInfo;


		GrossProfit = _positionProfitMonitor.GetTotalGrossProfit();
		NetProfit = _positionProfitMonitor.GetTotalNetProfit();


		var balance = tradingAccountInfo.Balance;
		// Missing bonuses count as zero, e.g. broker bonus 50 and partner bonus null give
		// totalBonus 50.
		var totalBonus = (tradingAccountInfo.BonusFromBroker ?? (decimal) 0) +
		                 (tradingAccountInfo.BonusFromPartner ?? (decimal) 0);

		// Example: balance 1000 and net profit -200 give CashEquity 800, which feeds the active
		// bonus and equity calculations.
		CashEquity = balance + NetProfit;
		ActiveBonus = _marginCalculationService.CalculateActiveBonus(CashEquity, totalBonus);
		Equity = _marginCalculationService.CalculateEquity(CashEquity, ActiveBonus);
		var margin = tradingAccountInfo.UsedMargin;
		// Margin level is based on net profit without closing commissions, so it is not derived
		// from the Equity value computed above.
		MarginLevel = CalculateMarginLevel(balance, _positionProfitMonitor.GetTotalNetProfitWithoutClosingCommissions(),
			totalBonus, margin);
		FreeMargin = _marginCalculationService.CalculateFreeMargin(Equity, margin);

		var availableForWithdrawal = CashEquity - margin;
		// Example: CashEquity 800, margin 300 and non-withdrawable bonus 100 give 400; a negative
		// result is clamped to 0.
		AvailableForWithdrawal = Math.Max(availableForWithdrawal - (tradingAccountInfo.NonWithdrawableBonus ?? 0), 0);

		if (oldEquity != Equity ||
		    oldFreeMargin != FreeMargin ||
		    oldActiveBonus != ActiveBonus ||
		    oldMarginLevel != MarginLevel ||
		    oldNetProfit != NetProfit ||
		    oldGrossProfit != GrossProfit ||
		    oldAvailable != AvailableForWithdrawal)
		{
			Updated.Raise();
		}
	}

	/// <summary>
	/// Repeats the bonus and equity steps on balance plus net profit without closing commissions,
	/// then lets the service turn that equity and the margin into a level, which may be null.
	/// </summary>
	private decimal? CalculateMarginLevel(decimal balance, decimal netProfitWithoutClosingCommissions,
		decimal totalBonus, decimal margin)
	{
		var calcBalance = balance + netProfitWithoutClosingCommissions;

		var calcActiveBonus = _marginCalculationService.CalculateActiveBonus(calcBalance, totalBonus);
		var calcEquity = _marginCalculationService.CalculateEquity(calcBalance, calcActiveBonus);
		return _marginCalculationService.CalculateMarginLevel(calcEquity, margin);
	}

	public void Dispose()
	{
		_positionProfitMonitor.Changed -= InvalidateInfo;
		_tradingAccountInfoRepository.IsReadyChanged -= InvalidateInfo;
		_tradingAccountInfoRepository.TradingAccountInfo.UsedMarginChanged -= InvalidateInfo;
		_tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.RemoveListener(this);
	}
}
