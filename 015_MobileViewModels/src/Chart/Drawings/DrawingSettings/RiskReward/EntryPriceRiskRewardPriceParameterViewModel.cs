/*
 * Binds the entry price of a risk/reward chart drawing to an editable numeric parameter with
 * limits, a step and increment/decrement commands. Symbol setup picks the size constraints, pip
 * size and a one-pip price step, while account events cache the balance, equity and deposit digits
 * used to turn the drawing's money value into sizes. When the user edits the value, the entry
 * point moves; outside distance mode it is snapped to a price where the size falls on a whole
 * constraint step. Distances, ratio and size are then saved and the drawing raises a points
 * update. That update comes back through OnPointsUpdated, which recomputes the limits and re-reads
 * the entry while a flag keeps the echo from moving the drawing again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Services.Vibration;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using ILogger = Core.Tools.Application.Instrumentation.Log.ILogger;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward
{
	public sealed class EntryPriceRiskRewardPriceParameterViewModel :
		Base.ViewModel,
		IRiskRewardPriceParameterViewModel
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(EntryPriceRiskRewardPriceParameterViewModel));
		private readonly IAccountCalculatedInfoProvider _accountCalculatedInfoProvider;
		private readonly IAlertMessageService _alertMessageService;
		private readonly IThreadSafeContext<ChartOption> _chartOptionContext;
		private readonly IDepositAssetProvider _depositAssetProvider;
		private readonly IMainThreadRiskRewardDrawing _drawing;
		private readonly IFullScreenChartSymbolProvider _fullScreenChartSymbolProvider;
		private readonly IRiskRewardGetStepsForValidSizeService _getStepsForValidSizeService;
		private readonly ICalculatedField<decimal> _maxValue;
		private readonly ICalculatedField<decimal> _minValue;
		private readonly IPipsCalculationService _pipsCalculationService;
		private readonly IProfitCalculationService _profitCalculationService;
		private readonly IRiskRewardValueCalculationService _riskRewardValueCalculationService;
		private readonly IThreadSafeField<decimal> _stepSize;
		private readonly IDepositDeferExchangerWrapperFactory _traderDeferExchangerFactory;
		private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
		private readonly IUISizeKindProvider _uiSizeKindProvider;
		private readonly IThreadSafeField<decimal> _value;
		private readonly IVibrationService _vibrationService;
		/// <summary>
		/// Cached by RefreshCalculationParameters and passed to GetEstimatedValue to turn the
		/// drawing's profit setting into a money value; it stays 0 until the account repository is
		/// ready.
		/// </summary>
		private decimal _currentBalance;
		private decimal _currentEquity;
		private IDeferExchanger _deferExchanger;
		/// <summary>
		/// Deposit asset precision passed to the reverse profit calculations; it keeps its last
		/// value, initially 0, while the deposit asset is not ready.
		/// </summary>
		private int _depositAssetDigits;
		/// <summary>
		/// Set only for the duration of OnPointsUpdated so that OnValueChanged ignores the Value
		/// assignment made there instead of moving the drawing again.
		/// </summary>
		private bool _isPointsUpdated;
		/// <summary>
		/// Latest (lower, upper) limits; MinValue and MaxValue read them through calculated fields
		/// that are refreshed after each recalculation.
		/// </summary>
		private (decimal MinValue, decimal MaxValue) _lastLimitsValues;
		private int? _maxDigitsAfterDot;
		private decimal PipSize { get; set; }
		private ISizeConstraints _sizeConstraints;
		/// <summary>
		/// Lot size when sizes are shown in lots and 1 otherwise, so constraint sizes in lots can
		/// be scaled to the volume units used by the calculations.
		/// </summary>
		private decimal _volumeMultiplier = decimal.One;

		public EntryPriceRiskRewardPriceParameterViewModel(
			IMainThreadRiskRewardDrawing drawing, string title, IFullScreenChartSymbolProvider fullScreenChartSymbolProvider,
			IPipsCalculationService pipsCalculationService, IRiskRewardValueCalculationService riskRewardValueCalculationService, ITradingAccountInfoRepository tradingAccountInfoRepository, IDepositDeferExchangerWrapperFactory traderDeferExchangerFactory, IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
			IUISizeKindProvider uiSizeKindProvider, IDepositAssetProvider depositAssetProvider, IRiskRewardGetStepsForValidSizeService getStepsForValidSizeService, IProfitCalculationService profitCalculationService, IMobileRelayCommandFactory mobileRelayCommandFactory, IThreadSafeContext<ChartOption> chartOptionContext, IAlertMessageService alertMessageService, IVibrationService vibrationService)
		{
			ThreadAssert.IsMain();

			_pipsCalculationService = pipsCalculationService;
			_drawing = drawing;
			_fullScreenChartSymbolProvider = fullScreenChartSymbolProvider;
			_riskRewardValueCalculationService = riskRewardValueCalculationService;
			_tradingAccountInfoRepository = tradingAccountInfoRepository;
			_traderDeferExchangerFactory = traderDeferExchangerFactory;
			_accountCalculatedInfoProvider = accountCalculatedInfoProvider;
			_uiSizeKindProvider = uiSizeKindProvider;
			_depositAssetProvider = depositAssetProvider;
			_getStepsForValidSizeService = getStepsForValidSizeService;
			_profitCalculationService = profitCalculationService;
			_chartOptionContext = chartOptionContext;
			_alertMessageService = alertMessageService;
			_vibrationService = vibrationService;

			// Both commands run the stepping path of SetNewValue, moving the entry by one pip in
			// distance mode and by one valid size step in the other modes.
			IncrementCommand = mobileRelayCommandFactory.Create(() => SetNewValue(ValueSelectionMode.Next));
			DecrementCommand = mobileRelayCommandFactory.Create(() => SetNewValue(ValueSelectionMode.Previous));
			Name = title;

			_drawing.PointsUpdatedFromUiThread += OnPointsUpdated;
			_drawing.PointsUpdatedFromMainThread += OnPointsUpdated;
			_drawing.CalculationModeChanged += OnCalculationModeChanged;
			_fullScreenChartSymbolProvider.Changed += TryInitialSetup;
			_accountCalculatedInfoProvider.Updated += RefreshCalculationParameters;
			_tradingAccountInfoRepository.TradingAccountInfo.Updated += RefreshCalculationParameters;
			_tradingAccountInfoRepository.IsReadyChanged += RefreshCalculationParameters;
			_depositAssetProvider.IsReadyChanged += RefreshCalculationParameters;

			// These calculated fields and the mutable fields below must exist before
			// TryInitialSetup runs, because it sets StepSize and refreshes both limit fields.
			_maxValue = CalculatedFields.CreateCalculatedField(this, nameof(MaxValue), () => _lastLimitsValues.MaxValue);
			_minValue = CalculatedFields.CreateCalculatedField(this, nameof(MinValue), () => _lastLimitsValues.MinValue);
			// Starts from the drawing's current entry, or 0 if it has none; OnValueChanged handles
			// every later change.
			_value = ThreadSafeFields.CreateMutable(this, (decimal)_drawing.MiddleLeftPoint.Price.GetValueOrDefault(), OnValueChanged);
			_stepSize = ThreadSafeFields.CreateMutable(this, 0m);
			// Does nothing if no symbol is shown yet; the Changed subscription repeats it once a
			// symbol arrives.
			TryInitialSetup();
			RefreshCalculationParameters();
		}

		public decimal MaxValue => _maxValue.Value;
		public decimal MinValue => _minValue.Value;
		public IMobileCommand IncrementCommand { get; }
		public IMobileCommand DecrementCommand { get; }
		/// <summary>
		/// Falls back to 2 decimals until a symbol supplies its digits.
		/// </summary>
		public int MaxDigitsAfterDot { get => _maxDigitsAfterDot.GetValueOrDefault(2); private set => SetProperty(ref _maxDigitsAfterDot, value); }
		public decimal StepSize { get => _stepSize.Get(); private set => _stepSize.Set(value); }
		public decimal Value { get => _value.Get(); set => _value.Set(value); }
		public string Name { get; }

		private void TryInitialSetup()
		{
			var symbol = _fullScreenChartSymbolProvider.Symbol;
			if (symbol == null)
			{
				return;
			}

			// The exchanger converts from the symbol's quote asset, and GetExchangeRate falls back
			// to 1 while it is absent.
			_deferExchanger = _traderDeferExchangerFactory.CreateExchangerForFromAsset(symbol.QuoteAsset);

			var sizeKind = _uiSizeKindProvider.GetSizeKind(symbol);
			_volumeMultiplier = sizeKind == UISizeKind.Lot ? symbol.LotSize : decimal.One;

			switch (sizeKind)
			{
				case UISizeKind.Units:
					_sizeConstraints = symbol.UnitsConstraints;
					break;
				case UISizeKind.Lot:
					_sizeConstraints = symbol.LotsConstraints;
					break;
				// CP and Bc sizes both use the symbol's stake constraints; any other size kind
				// throws.
				case UISizeKind.CP:
					_sizeConstraints = symbol.StakeConstraints;
					break;
				case UISizeKind.Bc:
					_sizeConstraints = symbol.StakeConstraints;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			// A zero step is only logged here, and the stepping code substitutes a step of 1 for
			// it.
			if (_sizeConstraints.Step == 0)
			{
				_logger.DevError("Step is 0 in _sizeConstraints");
			}

			var digitsInfo = symbol.NotNull().DigitsInfo;

			MaxDigitsAfterDot = digitsInfo.Digits;
			PipSize = digitsInfo.PipSize;
			// StepSize is the price distance of one pip, which is the increment used in distance
			// mode and the smallest price distance allowed for the maximum size.
			StepSize = _pipsCalculationService.CalculatePriceFromPips(1, digitsInfo.PipSize);
			RefreshLimitValues();
		}

		private void RefreshCalculationParameters()
		{
			// Each value is refreshed only when its source reports ready, so otherwise the
			// previous value remains in use.
			if (_depositAssetProvider.IsReady)
			{
				_depositAssetDigits = _depositAssetProvider.DepositAsset.Info.Digits;
			}

			_currentEquity = _accountCalculatedInfoProvider.Equity;
			if (_tradingAccountInfoRepository.IsReady)
			{
				_currentBalance = _tradingAccountInfoRepository.TradingAccountInfo.Balance;
			}
		}

		private void OnPointsUpdated(IMainThreadDrawing a)
		{
			try
			{
				_isPointsUpdated = true;
				RefreshLimitValues();
				// Re-reads the entry after the limits are refreshed, so the bound value follows
				// drags and programmatic moves without OnValueChanged acting on it.
				Value = (decimal)_drawing.MiddleLeftPoint.Price.GetValueOrDefault();
			}
			finally
			{
				_isPointsUpdated = false;
			}
		}

		private void OnCalculationModeChanged(IMainThreadDrawing a)
		{
			RefreshLimitValues();
		}

		private void RefreshLimitValues()
		{
			RecalculateMaxMinValues();

			_maxValue.Refresh();
			_minValue.Refresh();
		}

		private void RecalculateMaxMinValues()
		{
			if (_drawing.CalculationMode == RiskRewardCalculationMode.Distance)
			{
				// In distance mode the entry may move anywhere at least one pip inside the other
				// two lines, for example bottom 1.1000, top 1.1100 and pip 0.0001 give limits
				// (1.1001, 1.1099).
				var lowerLimit = (_drawing.BottomLeftPoint.Price + PipSize.ToDouble()).ToNullableDecimal();
				var upperLimit = (_drawing.TopLeftPoint.Price - PipSize.ToDouble()).ToNullableDecimal();
				_lastLimitsValues = (Math.Round(lowerLimit.GetValueOrDefault(), MaxDigitsAfterDot),
					Math.Round(upperLimit.GetValueOrDefault(), MaxDigitsAfterDot));
				return;
			}

			// Outside distance mode the profit setting becomes an absolute money value, and the
			// drawing's raw ProfitValue is used when no estimate is returned.
			var profitValue = _riskRewardValueCalculationService.GetEstimatedValue(_currentBalance, _currentEquity, _drawing.ProfitType, _drawing.ProfitValue)
				?? _drawing.ProfitValue;
			var descriptionDealValue = Math.Abs(profitValue);
			var exchangeRate = GetExchangeRate();

			// These two results are used as price distances for the minimum and maximum sizes at
			// that money value; the smaller and larger of them bound how far the entry may sit
			// from its reference line.
			var volumeForMinSize = _profitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference((_sizeConstraints?.Min * _volumeMultiplier).GetValueOrDefault(), descriptionDealValue, exchangeRate, -1, false);
			var volumeForMaxSize = _profitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference((_sizeConstraints?.Max * _volumeMultiplier).GetValueOrDefault(), descriptionDealValue, exchangeRate, -1, false);

			// Keeps the distance for the maximum size at no less than one pip.
			volumeForMaxSize = Math.Max(volumeForMaxSize, StepSize);
			var minimumPriceDifferenceThatAllowsMinimumOrderSize = Math.Min(volumeForMinSize, volumeForMaxSize);
			var biggestPriceDifferenceThatAllowsMinimumOrderSize = Math.Max(volumeForMinSize, volumeForMaxSize);

			var bigger = (_drawing.BottomLeftPoint.Price + PipSize.ToDouble());
			var smaller = (_drawing.TopLeftPoint.Price - PipSize.ToDouble());

			// In these two mode and side combinations the distances are measured down from the top
			// line; in all others they are measured up from the bottom line, and each limit is
			// also kept one pip inside the lines.
			if (_drawing is { CalculationMode: RiskRewardCalculationMode.PositionOutcome, OrderDirection: TradeSide.Sell }
				or { CalculationMode: RiskRewardCalculationMode.RiskReward, OrderDirection: TradeSide.Buy })
			{
				_lastLimitsValues =
					(Math.Round((bigger > (_drawing.TopLeftPoint.Price - (double)biggestPriceDifferenceThatAllowsMinimumOrderSize) ? bigger : _drawing.TopLeftPoint.Price - (double)biggestPriceDifferenceThatAllowsMinimumOrderSize).ToNullableDecimal().GetValueOrDefault(), MaxDigitsAfterDot),
						Math.Round((smaller < (_drawing.TopLeftPoint.Price - (double)minimumPriceDifferenceThatAllowsMinimumOrderSize) ? smaller : _drawing.TopLeftPoint.Price - (double)minimumPriceDifferenceThatAllowsMinimumOrderSize).ToNullableDecimal().GetValueOrDefault(), MaxDigitsAfterDot));
				return;
			}

			// Example with bottom 1.1000, top 1.1100, pip 0.0001 and distances 0.0020 and 0.0500:
			// the lower limit is max(1.1001, 1.1020) = 1.1020 and the upper limit is min(1.1099,
			// 1.1500) = 1.1099.
			_lastLimitsValues =
				(Math.Round((bigger > (_drawing.BottomLeftPoint.Price + (double)minimumPriceDifferenceThatAllowsMinimumOrderSize) ? bigger : _drawing.BottomLeftPoint.Price + (double)minimumPriceDifferenceThatAllowsMinimumOrderSize).ToNullableDecimal().GetValueOrDefault(), MaxDigitsAfterDot),
					Math.Round((smaller < (_drawing.BottomLeftPoint.Price + (double)biggestPriceDifferenceThatAllowsMinimumOrderSize) ? smaller : _drawing.BottomLeftPoint.Price + (double)biggestPriceDifferenceThatAllowsMinimumOrderSize).ToNullableDecimal().GetValueOrDefault(), MaxDigitsAfterDot));
		}

		private void OnValueChanged(decimal latestValue)
		{
			// Skips echoes from OnPointsUpdated and edits that match the current entry at display
			// precision, so redundant edits do not save or raise an update.
			if (_isPointsUpdated || Math.Round(latestValue, MaxDigitsAfterDot) == Math.Round((decimal)_drawing.MiddleLeftPoint.Price.GetValueOrDefault(), MaxDigitsAfterDot))
			{
				return;
			}

			_drawing.MiddleLeftPoint.Price = latestValue.ToDouble();
			if (_drawing.CalculationMode != RiskRewardCalculationMode.Distance)
			{
				// Snapping returns false when the size already lies on a whole step, and in that
				// case the unsnapped entry is saved here instead.
				if (!SetNewValue(ValueSelectionMode.Closest))
				{
					SaveDistancesAndSize();
					_drawing.RaisePointsUpdatedFromMainThread();
				}
			}
			else
			{
				SaveDistancesAndSize();
				_drawing.RaisePointsUpdatedFromMainThread();
			}
		}

		private bool SetNewValue(ValueSelectionMode valueSelectionMode)
		{
			// Used only when the entry sits on the reference line, where the step count becomes
			// one less than the number of steps in the maximum size.
			var defaultMinimumVolumeRequired = 1;

			// In distance mode the entry moves by one pip within the limits, and the resulting
			// Value change saves and publishes the move; a step past a limit is ignored.
			if (_drawing.CalculationMode == RiskRewardCalculationMode.Distance)
			{
				if (valueSelectionMode == ValueSelectionMode.Previous)
				{
					var newVal = Value - StepSize;
					if (newVal >= MinValue)
					{
						Value = newVal;
					}

					return false;
				}

				if (valueSelectionMode == ValueSelectionMode.Next)
				{
					var newVal = Value + StepSize;
					if (newVal <= MaxValue)
					{
						Value = newVal;
					}

					return false;
				}
			}

			var profitValue = _riskRewardValueCalculationService.GetEstimatedValue(_currentBalance, _currentEquity, _drawing.ProfitType, _drawing.ProfitValue)
				?? _drawing.ProfitValue;
			var descriptionDealValue = Math.Abs(profitValue);
			var priceAll = _drawing.TopLeftPoint.Price.GetValueOrDefault();
			var price =  _drawing.MiddleLeftPoint.Price.GetValueOrDefault();
			var priceNone =  _drawing.BottomLeftPoint.Price.GetValueOrDefault();
			// For a buy the upper name holds the bottom line and the lower name holds the top
			// line, and for a sell it is the reverse; position outcome mode measures from the
			// first and the other modes from the second.
			var priceUpper = _drawing.OrderDirection == TradeSide.Buy ? priceNone.ToDecimal() : priceAll.ToDecimal();
			var priceLower = _drawing.OrderDirection == TradeSide.Sell ? priceNone.ToDecimal() : priceAll.ToDecimal();
			var priceDiffToCalculateVolume =  (_drawing.CalculationMode == RiskRewardCalculationMode.PositionOutcome
				? priceUpper
				: priceLower) - price.ToDecimal();

			if (_sizeConstraints?.Step == 0)
			{
				_logger.DevError("_sizeConstraints?.Step == 0");
			}

			var qvt = _sizeConstraints?.Step ?? decimal.One;
			qvt = qvt == decimal.Zero ? decimal.One
				: qvt;
			var exchangeRate = GetExchangeRate();
			decimal currentVolume;
			if (priceDiffToCalculateVolume != decimal.Zero)
			{
				// Converts the price distance into a size and divides it by one constraint step in
				// volume units, giving the size as a number of steps, for example 3.4.
				currentVolume = Math.Abs(ProfitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference(priceDiffToCalculateVolume, descriptionDealValue, exchangeRate, _depositAssetDigits, true)) / (qvt * _volumeMultiplier);
			}
			else
			{
				currentVolume = (_sizeConstraints?.Max / qvt - defaultMinimumVolumeRequired).GetValueOrDefault();
			}

			var numberOfStepsForCurrentVolume = Math.Truncate(currentVolume);
			// A whole, positive step count already gives a valid size, so the closest-value edit
			// is kept as it is.
			if (valueSelectionMode == ValueSelectionMode.Closest && currentVolume == numberOfStepsForCurrentVolume && numberOfStepsForCurrentVolume > decimal.Zero)
			{
				return false;
			}

			var volumeForMinSize = _profitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference((_sizeConstraints?.Min * _volumeMultiplier).GetValueOrDefault(), descriptionDealValue, exchangeRate, -1, false);
			var volumeForMaxSize = _profitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference((_sizeConstraints?.Max * _volumeMultiplier).GetValueOrDefault(), descriptionDealValue, exchangeRate, -1, false);
			
			// For n whole steps, this finds the price distances for n + 1 steps and for n steps
			// (snapping) or n − 1 steps (stepping), for example steps 4 and 3 when the current
			// value is 3.4.
			var priceUpperDifferenceForStepUpper = _getStepsForValidSizeService.GetPriceDifferenceForStep(numberOfStepsForCurrentVolume + 1, volumeForMinSize, volumeForMaxSize,
				descriptionDealValue, qvt, exchangeRate, _volumeMultiplier, _sizeConstraints);
			var priceUpperDifferenceForStepLower = _getStepsForValidSizeService.GetPriceDifferenceForStep(numberOfStepsForCurrentVolume - (valueSelectionMode == ValueSelectionMode.Closest ? 0 : 1), volumeForMinSize, volumeForMaxSize,
				descriptionDealValue, qvt, exchangeRate, _volumeMultiplier, _sizeConstraints);
			// The smaller distance is used for one stepping direction and the larger for the
			// other, while snapping always uses the distance for n + 1 steps.
			var priceToApply = (double)(priceUpperDifferenceForStepLower < priceUpperDifferenceForStepUpper
				? priceUpperDifferenceForStepLower
				: priceUpperDifferenceForStepUpper);

			var priceToApplyLow = (double)(priceUpperDifferenceForStepLower > priceUpperDifferenceForStepUpper
				? priceUpperDifferenceForStepLower
				: priceUpperDifferenceForStepUpper);

			var initialPrice = _drawing.MiddleLeftPoint.Price;
			double? priceAfterCalculation;
			if (_drawing is { CalculationMode: RiskRewardCalculationMode.PositionOutcome, OrderDirection: TradeSide.Sell }
				or { CalculationMode: RiskRewardCalculationMode.RiskReward, OrderDirection: TradeSide.Buy })
			{
				// Measured down from the top line and kept at least one pip above the bottom line.
				var forStepUpper = priceAll - (valueSelectionMode == ValueSelectionMode.Next
					? priceToApply
					: valueSelectionMode == ValueSelectionMode.Previous
						? priceToApplyLow
						: priceUpperDifferenceForStepUpper.ToDouble());

				var constrainedByBiggerValue = _drawing.BottomLeftPoint.Price + PipSize.ToDouble();
				priceAfterCalculation = forStepUpper < constrainedByBiggerValue ? constrainedByBiggerValue : forStepUpper;
			}
			else
			{
				// Measured up from the bottom line and kept at least one pip below the top line.
				var forStepLower = priceNone + (valueSelectionMode == ValueSelectionMode.Previous
					? priceToApply
					: valueSelectionMode == ValueSelectionMode.Next
						? priceToApplyLow
						: priceUpperDifferenceForStepUpper.ToDouble());

				var constrainedByBiggerValue = _drawing.TopLeftPoint.Price - PipSize.ToDouble();
				priceAfterCalculation = forStepLower > constrainedByBiggerValue ? constrainedByBiggerValue : forStepLower;
			}

			_drawing.MiddleLeftPoint.Price = priceAfterCalculation;
			SaveDistancesAndSize();
			_drawing.RaisePointsUpdatedFromMainThread();
			// Rounding is only for the comparison below, so the alert shows when the snapped entry
			// differs from the typed one at display precision.
			priceAfterCalculation = Math.Round(priceAfterCalculation.GetValueOrDefault(), MaxDigitsAfterDot);

			if (valueSelectionMode == ValueSelectionMode.Closest && initialPrice != priceAfterCalculation)
			{
				NotifyAdjustedToClosestValidValue();
			}

			return true;
		}

		/// <summary>
		/// As a drag of the entry line does: the entry line's right end follows the entry, and the drawing keeps its
		/// lines' distances from the new entry in pips, their ratio (unless it is fixed) and, outside distance mode, the
		/// valid size at which its mode's line risks (or earns) its money value.
		/// </summary>
		private void SaveDistancesAndSize()
		{
			var entry = _drawing.MiddleLeftPoint.Price.GetValueOrDefault().ToDecimal();
			var top = _drawing.TopLeftPoint.Price.GetValueOrDefault().ToDecimal();
			var bottom = _drawing.BottomLeftPoint.Price.GetValueOrDefault().ToDecimal();
			var isBuy = _drawing.OrderDirection == TradeSide.Buy;
			_drawing.MiddleRightPoint.Price = _drawing.MiddleLeftPoint.Price;
			var riskPips = _pipsCalculationService.CalculateAbsoluteDistanceInPips(entry, isBuy ? bottom : top, PipSize);
			var rewardPips = _pipsCalculationService.CalculateAbsoluteDistanceInPips(entry, isBuy ? top : bottom, PipSize);
			_drawing.RiskDistance = riskPips;
			_drawing.RewardDistance = rewardPips;
			if (!_drawing.IsFixedRatio)
			{
				// Reward distance over risk distance to two decimals, for example 50 and 20 pips
				// give 2.5; a zero risk divides by 1.
				_drawing.RatioValue = Math.Round(rewardPips / (riskPips == 0 ? 1 : riskPips), 2);
			}

			if (_drawing.CalculationMode == RiskRewardCalculationMode.Distance)
			{
				return;
			}

			var profitValue = _riskRewardValueCalculationService.GetEstimatedValue(_currentBalance, _currentEquity, _drawing.ProfitType, _drawing.ProfitValue)
				?? _drawing.ProfitValue;
			// A buy in reward mode or a sell in any other non-distance mode measures from the top
			// line, and the other two cases measure from the bottom line.
			var modeLine = isBuy == (_drawing.CalculationMode == RiskRewardCalculationMode.Reward) ? top : bottom;
			var step = _sizeConstraints?.Step is { } sizeStep and not 0 ? sizeStep : decimal.One;
			var volume = Math.Abs(ProfitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference(modeLine - entry, Math.Abs(profitValue), GetExchangeRate(), _depositAssetDigits, true));
			// Rounds the size to whole steps, using banker's rounding for decimals, before
			// validation; for example a volume of 2.6 with step 0.5 and multiplier 1 becomes 5.2,
			// rounds to 5 and gives 2.5.
			_drawing.Size = _getStepsForValidSizeService.GetValidSize(Math.Round(volume / (step * _volumeMultiplier)) * step, _sizeConstraints) * _volumeMultiplier;
		}

		private decimal GetExchangeRate()
		{
			return _deferExchanger?.ExchangeRate ?? decimal.One;
		}

		private void NotifyAdjustedToClosestValidValue()
		{
			// Uses the order side's icon for the alert; any other side throws.
			var icon = _drawing.OrderDirection switch
			{
				TradeSide.Buy => AlertMessageIcon.Buy,
				TradeSide.Sell => AlertMessageIcon.Sell,
				_ => throw new ArgumentOutOfRangeException(nameof(_drawing.OrderDirection), _drawing.OrderDirection, null)
			};
			_alertMessageService.ShowAlert(MobileStrings.AdjustedToClosestValidValue, icon);
			// Vibration happens only when the experimental chart option flag is set.
			if (_chartOptionContext.MainThreadValue.HasBitFlag(ChartOption.ExperimentalMobileVibrationEnabled))
			{
				_vibrationService.ShortestVibrate();
			}
		}

		/// <summary>
		/// Detaches from every event source so the shared drawing and providers stop calling this
		/// view model, then disposes the commands and mutable fields it created.
		/// </summary>
		public override void Dispose()
		{
			_fullScreenChartSymbolProvider.Changed -= TryInitialSetup;
			_drawing.PointsUpdatedFromUiThread -= OnPointsUpdated;
			_drawing.PointsUpdatedFromMainThread -= OnPointsUpdated;
			_fullScreenChartSymbolProvider.Changed -= TryInitialSetup;
			_accountCalculatedInfoProvider.Updated -= RefreshCalculationParameters;
			_tradingAccountInfoRepository.TradingAccountInfo.Updated -= RefreshCalculationParameters;
			_tradingAccountInfoRepository.IsReadyChanged -= RefreshCalculationParameters;
			_depositAssetProvider.IsReadyChanged -= RefreshCalculationParameters;
			_drawing.CalculationModeChanged -= OnCalculationModeChanged;
			IncrementCommand.Dispose();
			DecrementCommand.Dispose();
			_value.Dispose();
			_stepSize.Dispose();
			base.Dispose();
		}
	}
}
