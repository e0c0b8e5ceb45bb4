/*
 * Holds the main-thread state of a risk/reward drawing: the risk and reward zone styles, the order
 * settings and four anchor points. Every setter with a backing field returns early when the value
 * is unchanged. Style changes, OrderDirection, IsFixedRatio and RatioValue call
 * RaiseSettingsChanged. CalculationMode, ProfitType, Size and ProfitValue fire only their own
 * dedicated event, and OrderDirection fires both kinds. The constructor creates the four points
 * empty, and RiskRewardRestorePointsFromJsonService later sets the top, bottom and right prices
 * from MiddleLeftPoint and raises the points-updated notification.
 */
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Traders;
using System;

namespace Mobile.Domain.Drawings.RiskReward
{
	public sealed class MainThreadRiskRewardDrawingPrototype : MainThreadDrawingPrototypeBase, IMainThreadRiskRewardDrawing
	{
		/// <summary>
		/// Style fields for the two zones, read and written only through the matching properties,
		/// which compare before storing.
		/// </summary>
		Argb _riskColor;
        int _riskLineWidth;
        int _riskLineDash;
		Argb _rewardColor;
        int _rewardLineWidth;
        int _rewardLineDash;
		RiskRewardCalculationMode _calculationMode;
		TradeSide _tradeSide;
		RiskRewardProfitType _profitType;
		/// <summary>
		/// Order fields. Only _isFixedRatio and _ratioValue go through RaiseSettingsChanged. The
		/// others fire the dedicated events declared below.
		/// </summary>
		decimal _size;
        decimal _profitValue;
		bool _isFixedRatio;
		decimal _ratioValue;

		/// <summary>
		/// Each event is raised by its matching Raise method with this drawing as the argument, so
		/// a handler reads the new value from the drawing itself.
		/// </summary>
		public event Action<IMainThreadRiskRewardDrawing> CalculationModeChanged;

		public event Action<IMainThreadRiskRewardDrawing> ProfitChanged;

        public event Action<IMainThreadRiskRewardDrawing> ProfitTypeChanged;

        public event Action<IMainThreadRiskRewardDrawing> SizeChanged;

        public event Action<IMainThreadRiskRewardDrawing> SaveChartRequested;

        public event Action<IMainThreadRiskRewardDrawing> OrderDirectionChanged;

        public void RaiseCalculationModeChanged()
        {
            CalculationModeChanged.Raise(this);
		}

        public void RaiseProfitChanged()
        {
            ProfitChanged.Raise(this);
		}

        public void RaiseProfitTypeChanged()
        {
            ProfitTypeChanged.Raise(this);
		}

        public void RaiseOrderDirectionChanged()
        {
            OrderDirectionChanged.Raise(this);
		}

        public void RaiseSizeChanged()
        {
            SizeChanged.Raise(this);
		}

        public void RaiseSaveChartRequested()
        {
            SaveChartRequested.Raise(this);
		}

        /// <summary>
        /// Starts false and is never set in this class.
        /// </summary>
        public bool IsReadyForRendering { get; set; } = false;

        /// <summary>
        /// Opacity percents go to plain auto-properties, while the other style arguments go
        /// straight into fields, so construction raises no change notifications.
        /// </summary>
        public MainThreadRiskRewardDrawingPrototype(string symbolName, string instanceId, MagnetType magnetType, TradeSide tradeSide, decimal lotSize,
            Argb riskColor, int riskLineWidth, int riskLineDash, int riskOpacityPercent,
            Argb rewardColor, int rewardLineWidth, int rewardLineDash, int rewardOpacityPercent,
            RiskRewardCalculationMode calculationMode) : base(symbolName,instanceId,magnetType)
		{
			_riskColor = riskColor;
			_riskLineWidth = riskLineWidth;
			_riskLineDash = riskLineDash;
			RiskOpacityPercent = riskOpacityPercent;

			_rewardColor = rewardColor;
			_rewardLineWidth = rewardLineWidth;
			_rewardLineDash = rewardLineDash;
			RewardOpacityPercent = rewardOpacityPercent;

			_calculationMode = calculationMode;
            _tradeSide = tradeSide;
			// Defaults: Cash profit type with a profit value of -1000. The restore service takes
			// the absolute value, so with Cash it works with 1000 and the sign does not move the
			// points.
			_profitType = RiskRewardProfitType.Cash;
			_size = lotSize;
			_profitValue = -1000;
			_isFixedRatio = false;
			_ratioValue = 1;

            // The points start empty and hold no prices until a restore computes them from
            // MiddleLeftPoint.
            TopLeftPoint = new Point();
            MiddleLeftPoint = new Point();
            BottomLeftPoint = new Point();
            MiddleRightPoint = new Point();
		}


        public Argb RiskColor
        {
            get => _riskColor;
            set
            {
                if (_riskColor == value)
                {
                    return;
                }
                _riskColor = value;
                RaiseSettingsChanged();
            }
        }

        /// <summary>
        /// Not clamped to RiskMinOpacity..RiskMaxOpacity (3..80) here, and a change raises no
        /// event.
        /// </summary>
        public int RiskOpacityPercent { get; set; }
        public int RiskMinOpacity => 3;
        public int RiskMaxOpacity => 80;

        public Argb RewardColor
        {
            get => _rewardColor;
            set
            {
                if (_rewardColor == value)
                {
                    return;
                }
                _rewardColor = value;
                RaiseSettingsChanged();
            }
        }

        public int RewardOpacityPercent { get; set; }
        public int RewardMinOpacity => 3;
        public int RewardMaxOpacity => 80;

        /// <summary>
        /// Distances in pips, converted to price by the restore service. A null value counts as 0
        /// there, which puts that edge on the middle price.
        /// </summary>
        public decimal? RiskDistance { get; set; }

        public decimal? RewardDistance { get; set; }

        public IPoint TopLeftPoint { get; }

        public IPoint MiddleLeftPoint { get; }

        public IPoint BottomLeftPoint { get; }

        public IPoint MiddleRightPoint { get; }


        public override DrawingType DrawingType => DrawingType.RiskReward;


        public int RiskLineWidth
        {
            get => _riskLineWidth;
            set
            {
                if (_riskLineWidth == value)
                {
                    return;
                }
                _riskLineWidth = value;
                RaiseSettingsChanged();
            }
        }

        public int RewardLineWidth
        {
            get => _rewardLineWidth;
            set
            {
                if (_rewardLineWidth == value)
                {
                    return;
                }
                _rewardLineWidth = value;
                RaiseSettingsChanged();
            }
        }

        public int RiskLineDash
        {
            get => _riskLineDash;
            set
            {
                if (_riskLineDash == value)
                {
                    return;
                }
                _riskLineDash = value;
                RaiseSettingsChanged();
            }
        }

        public int RewardLineDash
        {
            get => _rewardLineDash;
            set
            {
                if (_rewardLineDash == value)
                {
                    return;
                }
                _rewardLineDash = value;
                RaiseSettingsChanged();
            }
        }

		//RiskRewardOrderSettings

		public RiskRewardOrderType OrderType { get; set; }

		/// <summary>
		/// Backed by the _tradeSide set in the constructor. A change notifies settings listeners
		/// first, then direction listeners.
		/// </summary>
		public TradeSide OrderDirection
		{
            get => _tradeSide;
            set
            {
                if (_tradeSide == value)
                {
                    return;
                }
                _tradeSide = value;
                RaiseSettingsChanged();
                RaiseOrderDirectionChanged();
            }
        }

		/// <summary>
		/// Raises only CalculationModeChanged, not RaiseSettingsChanged.
		/// </summary>
		public RiskRewardCalculationMode CalculationMode
		{
            get => _calculationMode;
            set
            {
                if (_calculationMode == value)
                {
                    return;
                }
                _calculationMode = value;
                RaiseCalculationModeChanged();
            }
        }

		public RiskRewardProfitType ProfitType
		{
            get => _profitType;
            set
            {
                if (_profitType == value)
                {
                    return;
                }
                _profitType = value;
                RaiseProfitTypeChanged();
            }
        }

		
		public decimal Size
		{
            get => _size;
            set
            {
                if (_size == value)
                {
                    return;
                }
                _size = value;
                RaiseSizeChanged();
            }
        }

		
		public decimal ProfitValue
		{
            get => _profitValue;
            set
            {
                if (_profitValue == value)
                {
                    return;
                }
                _profitValue = value;
                RaiseProfitChanged();
            }
        }

		
		public bool IsFixedRatio
		{
            get => _isFixedRatio;
            set
            {
                if (_isFixedRatio == value)
                {
                    return;
                }
                _isFixedRatio = value;
                RaiseSettingsChanged();
            }
        }

		
		public decimal RatioValue
		{
            get => _ratioValue;
            set
            {
                if (_ratioValue == value)
                {
                    return;
                }
                _ratioValue = value;
                RaiseSettingsChanged();
            }
        }

        /// <summary>
        /// Plain values with no change notification.
        /// </summary>
        public bool? IsMarketRange { get; set; }

        public decimal? MarketRangeValue { get; set; }

        public decimal? LimitRangeValue { get; set; }
    }
}
