/*
 * Every property reads and writes Parameters or the points and distances in the JSON, so the JSON
 * always holds the current state. Getters supply defaults for a missing colour or width, and
 * separate events let observers react to each kind of change.
 */
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Traders;
using System;

namespace Mobile.Domain.Drawings.RiskReward
{
	/// <summary>
	/// Saved risk/reward drawing backed by its JSON. It behaves like
	/// MainThreadRiskRewardDrawingPrototype: a setter given the current value does nothing; styling,
	/// ratio and direction raise SettingsChanged; mode, profit type, size and profit value raise only
	/// their own event. The entry (middle left) and middle right points live in the JSON; the top
	/// and bottom points are rebuilt from the saved pip distances by
	/// IRiskRewardRestorePointsFromJsonService.
	/// </summary>
	public sealed class MainThreadRiskRewardDrawing : MainThreadDrawingBase<RiskRewardDrawingJson, RiskRewardDrawingParametersJson>, IMainThreadRiskRewardDrawing
	{
		/// <summary>
		/// Missing points objects are created and stored in the JSON, so the two point wrappers
		/// always write into it.
		/// </summary>
		public MainThreadRiskRewardDrawing(RiskRewardDrawingJson drawingJson, string originalDrawingId)
			: base(drawingJson, originalDrawingId)
		{
			var points = drawingJson.Points ??= new Drawing2PointsJson();
			// PointA holds the entry point and PointB the middle right point.
			MiddleLeftPoint = new PointWithJson(points.PointA ??= new DrawingPointJson());
			MiddleRightPoint = new PointWithJson(points.PointB ??= new DrawingPointJson());
			// The top and bottom points are plain points with no JSON behind them.
			TopLeftPoint = new Point();
			BottomLeftPoint = new Point();
		}

		public event Action<IMainThreadRiskRewardDrawing> CalculationModeChanged;

		public event Action<IMainThreadRiskRewardDrawing> ProfitChanged;

		public event Action<IMainThreadRiskRewardDrawing> ProfitTypeChanged;

		public event Action<IMainThreadRiskRewardDrawing> SizeChanged;

		public event Action<IMainThreadRiskRewardDrawing> SaveChartRequested;

		public event Action<IMainThreadRiskRewardDrawing> OrderDirectionChanged;

		/// <summary>
		/// These Raise methods are public, so outside code can raise the events too;
		/// SaveChartRequested, for instance, is raised by no setter here.
		/// </summary>
		public void RaiseCalculationModeChanged() => CalculationModeChanged.Raise(this);

		public void RaiseProfitChanged() => ProfitChanged.Raise(this);

		public void RaiseProfitTypeChanged() => ProfitTypeChanged.Raise(this);

		public void RaiseOrderDirectionChanged() => OrderDirectionChanged.Raise(this);

		public void RaiseSizeChanged() => SizeChanged.Raise(this);

		public void RaiseSaveChartRequested() => SaveChartRequested.Raise(this);

		/// <summary>
		/// Unlike the other styled setters, this one does not compare first, so it raises
		/// SettingsChanged on every set. A missing magnet reads as the enum default.
		/// </summary>
		public override MagnetType MagnetType
		{
			get => Parameters.Magnet ?? default;
			set
			{
				Parameters.Magnet = value;
				RaiseSettingsChanged();
			}
		}

		/// <summary>
		/// Created on first write only. The distance getters use a null check instead, so reading
		/// never adds a distances object to the JSON.
		/// </summary>
		private RiskRewardDistancesJson Distances => DrawingJson.Distances ??= new RiskRewardDistancesJson();

		/// <summary>
		/// A missing colour reads as opaque white.
		/// </summary>
		public Argb RiskColor
		{
			get => Parameters.RiskColor ?? Argb.From(255, 255, 255, 255);
			set
			{
				if (Parameters.RiskColor == value)
				{
					return;
				}
				Parameters.RiskColor = value;
				RaiseSettingsChanged();
			}
		}

		/// <summary>
		/// Written straight into the JSON and, as on the prototype, raising no event.
		/// </summary>
		public int RiskOpacityPercent
		{
			get => Parameters.RiskOpacity;
			set => Parameters.RiskOpacity = value;
		}

		/// <summary>
		/// These bounds are exposed for callers; the opacity setters store any value unchanged.
		/// </summary>
		public int RiskMinOpacity => 3;
		public int RiskMaxOpacity => 80;

		public Argb RewardColor
		{
			get => Parameters.RewardColor ?? Argb.From(255, 255, 255, 255);
			set
			{
				if (Parameters.RewardColor == value)
				{
					return;
				}
				Parameters.RewardColor = value;
				RaiseSettingsChanged();
			}
		}

		public int RewardOpacityPercent
		{
			get => Parameters.RewardOpacity;
			set => Parameters.RewardOpacity = value;
		}

		public int RewardMinOpacity => 3;
		public int RewardMaxOpacity => 80;

		public decimal? RiskDistance
		{
			// Null while the JSON holds no distances object.
			get => DrawingJson.Distances?.Risk;
			set => Distances.Risk = value;
		}

		public decimal? RewardDistance
		{
			get => DrawingJson.Distances?.Reward;
			set => Distances.Reward = value;
		}

		public IPoint TopLeftPoint { get; }

		public IPoint MiddleLeftPoint { get; }

		public IPoint BottomLeftPoint { get; }

		public IPoint MiddleRightPoint { get; }

		/// <summary>
		/// A missing width reads as 1.
		/// </summary>
		public int RiskLineWidth
		{
			// The comparison uses the stored nullable value, so when nothing is stored, setting 1
			// writes 1 and raises SettingsChanged even though the getter already returned 1.
			get => Parameters.RiskWidth ?? 1;
			set
			{
				if (Parameters.RiskWidth == value)
				{
					return;
				}
				Parameters.RiskWidth = value;
				RaiseSettingsChanged();
			}
		}

		public int RewardLineWidth
		{
			get => Parameters.RewardWidth ?? 1;
			set
			{
				if (Parameters.RewardWidth == value)
				{
					return;
				}
				Parameters.RewardWidth = value;
				RaiseSettingsChanged();
			}
		}

		public int RiskLineDash
		{
			// The dash is the StrokeType enum's numeric value; the setter casts the int back to
			// StrokeType.
			get => (int)Parameters.RiskStroke;
			set
			{
				if ((int)Parameters.RiskStroke == value)
				{
					return;
				}
				Parameters.RiskStroke = (StrokeType)value;
				RaiseSettingsChanged();
			}
		}

		public int RewardLineDash
		{
			get => (int)Parameters.RewardStroke;
			set
			{
				if ((int)Parameters.RewardStroke == value)
				{
					return;
				}
				Parameters.RewardStroke = (StrokeType)value;
				RaiseSettingsChanged();
			}
		}

		/// <summary>
		/// Order type and the range values below write straight to the JSON and raise no event.
		/// </summary>
		public RiskRewardOrderType OrderType
		{
			get => Parameters.OrderType;
			set => Parameters.OrderType = value;
		}

		public TradeSide OrderDirection
		{
			get => Parameters.TradeSide;
			set
			{
				if (Parameters.TradeSide == value)
				{
					return;
				}
				// Direction raises both SettingsChanged and OrderDirectionChanged, in that order.
				Parameters.TradeSide = value;
				RaiseSettingsChanged();
				RaiseOrderDirectionChanged();
			}
		}

		public RiskRewardCalculationMode CalculationMode
		{
			get => Parameters.CalculationMode;
			set
			{
				if (Parameters.CalculationMode == value)
				{
					return;
				}
				// Mode raises only CalculationModeChanged, not SettingsChanged.
				Parameters.CalculationMode = value;
				RaiseCalculationModeChanged();
			}
		}

		public RiskRewardProfitType ProfitType
		{
			get => Parameters.ProfitType;
			set
			{
				if (Parameters.ProfitType == value)
				{
					return;
				}
				Parameters.ProfitType = value;
				RaiseProfitTypeChanged();
			}
		}

		/// <summary>
		/// A size change raises SizeChanged alone; decimals compare by value, so setting 1.00 over
		/// 1.0 counts as equal and raises nothing.
		/// </summary>
		public decimal Size
		{
			get => Parameters.Size;
			set
			{
				if (Parameters.Size == value)
				{
					return;
				}
				Parameters.Size = value;
				RaiseSizeChanged();
			}
		}

		public decimal ProfitValue
		{
			get => Parameters.ProfitValue;
			set
			{
				if (Parameters.ProfitValue == value)
				{
					return;
				}
				Parameters.ProfitValue = value;
				RaiseProfitChanged();
			}
		}

		/// <summary>
		/// The ratio settings are grouped with the styling: both raise SettingsChanged.
		/// </summary>
		public bool IsFixedRatio
		{
			get => Parameters.IsFixedRatio;
			set
			{
				if (Parameters.IsFixedRatio == value)
				{
					return;
				}
				Parameters.IsFixedRatio = value;
				RaiseSettingsChanged();
			}
		}

		public decimal RatioValue
		{
			get => Parameters.RatioValue;
			set
			{
				if (Parameters.RatioValue == value)
				{
					return;
				}
				Parameters.RatioValue = value;
				RaiseSettingsChanged();
			}
		}

		public bool? IsMarketRange
		{
			get => Parameters.IsMarketRange;
			set => Parameters.IsMarketRange = value;
		}

		public decimal? MarketRangeValue
		{
			get => Parameters.MarketRangeValue;
			set => Parameters.MarketRangeValue = value;
		}

		public decimal? LimitRangeValue
		{
			get => Parameters.LimitRangeValue;
			set => Parameters.LimitRangeValue = value;
		}
	}
}
