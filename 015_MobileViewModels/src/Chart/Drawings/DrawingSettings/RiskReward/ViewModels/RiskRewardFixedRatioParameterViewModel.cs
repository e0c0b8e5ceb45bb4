/*
 * Edits whether a risk/reward drawing keeps a fixed ratio, and what that ratio is. Two thread-safe
 * fields mirror the drawing's IsFixedRatio and RatioValue. Their callbacks write changes back, and
 * SettingsChanged from the drawing copies both values in again. Switching the ratio on first
 * captures the drawing's present reward-to-risk ratio from its entry, top and bottom prices, so
 * the fixed ratio starts from what the chart shows.
 */
using System;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels
{
    /// <summary>
    /// The fixed risk/reward ratio of a drawing: whether it is kept, and the ratio (1:RatioValue).
    /// Turning it on takes the drawing's current ratio of reward to risk distance.
    /// </summary>
    public sealed class RiskRewardFixedRatioParameterViewModel : ViewModel, INamedParameterViewModel
    {
        private readonly IMainThreadRiskRewardDrawing _drawing;
        private readonly IThreadSafeField<bool> _isFixedRatio;
        private readonly IThreadSafeField<decimal> _ratioValue;
        private readonly ISymbolContext _symbolContext;

        public RiskRewardFixedRatioParameterViewModel(IMainThreadRiskRewardDrawing drawing, ISymbolContext symbolContext)
        {
            _drawing = drawing;
            _symbolContext = symbolContext;
            _isFixedRatio = ThreadSafeFields.CreateMutable(this, drawing.IsFixedRatio, OnIsFixedRatioChanged);
            _ratioValue = ThreadSafeFields.CreateMutable(this, drawing.RatioValue, OnRatioValueChanged);
            _drawing.SettingsChanged += OnSettingsChanged;
        }

        public string Name => MobileStrings.FixedRiskRewardRatio;

        public bool IsFixedRatio
        {
            get => _isFixedRatio.Get();
            set => _isFixedRatio.Set(value);
        }

        public decimal RatioValue
        {
            get => _ratioValue.Get();
            set => _ratioValue.Set(value);
        }

        /// <summary>
        /// The ratio is shown after 1 with up to two decimals; for example, a RatioValue of 2.5
        /// shows 1:2.5 and 3 shows 1:3. OnRatioValueChanged refreshes this text.
        /// </summary>
        public string RatioText => string.Format(MobileStrings.RatioColon_0, $"1:{RatioValue:0.##}");

        private void OnIsFixedRatioChanged(bool isFixedRatio)
        {
            // The current ratio is captured before the flag is written, so the drawing switches to
            // fixed mode with that ratio already set; when no ratio can be computed, the stored
            // ratio is kept.
            if (isFixedRatio && CalculateCurrentRatio() is { } currentRatio)
            {
                RatioValue = currentRatio;
            }

            _drawing.IsFixedRatio = isFixedRatio;
        }

        private void OnRatioValueChanged(decimal ratioValue)
        {
            // A zero or negative ratio is not written to the drawing, but RatioText still updates
            // to show it.
            if (ratioValue > 0)
            {
                _drawing.RatioValue = ratioValue;
            }

            RaisePropertyChanged(nameof(RatioText));
        }

        /// <summary>
        /// Reward distance over risk distance, rounded to the symbol's digits; null while the entry
        /// coincides with the risk point.
        /// </summary>
        private decimal? CalculateCurrentRatio()
        {
            var entry = _drawing.MiddleLeftPoint.Price;
            var top = _drawing.TopLeftPoint.Price;
            var bottom = _drawing.BottomLeftPoint.Price;
            if (entry == null || top == null || bottom == null)
            {
                return null;
            }

            // Distances are taken as absolute values, so they do not depend on which point is
            // above the entry.
            var up = Math.Abs(top.Value - entry.Value);
            var down = Math.Abs(entry.Value - bottom.Value);
            var isBuy = _drawing.OrderDirection == Mobile.Domain.Traders.TradeSide.Buy;
            // For a buy, the risk is the distance down to the bottom point and the reward is the
            // distance up; for a sell they swap. A buy with entry 1.1000, top 1.1060 and bottom
            // 1.0980 gives a risk of 0.0020, a reward of 0.0060 and a ratio of 3.
            var risk = isBuy ? down : up;
            var reward = isBuy ? up : down;
            if (risk == 0)
            {
                return null;
            }

            // The ratio is rounded to the symbol's price digits, or to 2 when there is no symbol;
            // for example, 0.0060 / 0.0035 with 5 digits gives 1.71429.
            return Math.Round((decimal)(reward / risk), _symbolContext.Value?.DigitsInfo.Digits ?? 2);
        }

        private void OnSettingsChanged(IMainThreadDrawing _)
        {
            // If this turns IsFixedRatio from false to true, OnIsFixedRatioChanged captures the
            // current ratio, and the next line then replaces it with the drawing's stored
            // RatioValue.
            IsFixedRatio = _drawing.IsFixedRatio;
            RatioValue = _drawing.RatioValue;
        }

        public override void Dispose()
        {
            _drawing.SettingsChanged -= OnSettingsChanged;
            _isFixedRatio.Dispose();
            _ratioValue.Dispose();
            base.Dispose();
        }
    }
}
