using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Core.Binding.Core;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Services.Cache;
using Mobile.Droid.miriNex.Views.Chart.Axes;
using Mobile.Droid.miriNex.Views.Chart.Axes.Y;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;

namespace Mobile.Droid.miriNex.Views.Chart.Targets.TradingCentral
{
    /// <summary>
    /// The target level's label, drawn just above its line at the panel's left edge: the level's side
    /// (take profit or stop loss) and the distance in pips from the current quote. It follows the
    /// panel's price transformation; a tap on the label runs SelectCommand.
    /// </summary>
    public class TradingCentralTargetLineDetailsView : PanelPriceView
    {
        private TradingCentralLevelType _tradingCentralLevelType;
        private string _pips;
        private RectF _labelBounds;

        public TradingCentralTargetLineDetailsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TradingCentralLevelType TradingCentralLevelType
        {
            get => _tradingCentralLevelType;
            set
            {
                _tradingCentralLevelType = value;
                Invalidate();
            }
        }

        public string Pips
        {
            get => _pips;
            set
            {
                _pips = value;
                Invalidate();
            }
        }

        public IMobileCommand SelectCommand { get; set; }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (_labelBounds == null || SelectCommand == null || !_labelBounds.Contains(e.GetX(), e.GetY()))
                return base.OnTouchEvent(e);

            if (e.ActionMasked == MotionEventActions.Up && SelectCommand.CanExecute())
                SelectCommand.Execute();

            return true;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            _labelBounds = null;
            var labelBottom = GetLineY();
            if (labelBottom == null)
                return;

            var title = _tradingCentralLevelType == TradingCentralLevelType.LanmeTor ? MobileStrings.LanmeTor : MobileStrings.StopLoss;
            var text = string.IsNullOrEmpty(_pips) ? title : $"{title}  {_pips}";
            var textPaintKey = PaintFactory.CreateForText(PanelContext.ChartContext.ColorsViewModel.Configuration.PanelTitleForeground.ToAndroidColor(), TextSize);
            var textPaint = PaintCache.Instance.GetImmutablePaint(in textPaintKey);
            var padding = LabelPaddingInDiu.ToPixelsFloat();
            var labelHeight = textPaint.Descent() - textPaint.Ascent() + 2 * padding;
            _labelBounds = new RectF(0, labelBottom.Value - labelHeight, textPaint.MeasureText(text) + 2 * padding, labelBottom.Value);

            canvas.DrawText(text, padding, _labelBounds.Top + padding - textPaint.Ascent(), textPaint);
        }
    }
}
