/*
 * Animates a chart panel's vertical transformation, price on top and price per pixel, toward a
 * target over a given time. Each step writes into the panel context shared with the panel view
 * model. AnimateTo applies one frame of any animation already running, so the new one starts from
 * the current on-screen values. StartAnimation may first shift the chart so the current and target
 * price ranges overlap, then starts two SlowStopAnimation instances, one per component, with the
 * same duration. OnAnimationFrame writes either the interpolated pair or, once the end time has
 * passed, the exact target. StopAnimation only clears the started flag and leaves the context as
 * it is.
 */
using System;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Chart.Panels;
using Core.Tools.Performance;
using JetBrains.Annotations;

namespace Mobile.ViewModels.Chart.Animations
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class YTransformationAnimation
    {
        private readonly IPanelContext _panelContext;
        private readonly IPanelViewModel _panelViewModel;
        private readonly SlowStopAnimation _pixelPriceAnimation;
        private readonly SlowStopAnimation _priceOnTopAnimation;
        /// <summary>
        /// UTC moment after which a frame writes the target itself instead of the animated values.
        /// </summary>
        private DateTime _endTime;
        private IYTransformation? _initial;
        private bool _started;
        private IYTransformation? _targetYTransformation;

        public YTransformationAnimation(IPanelViewModel panelViewModel)
        {
            _panelViewModel = panelViewModel;
            _panelContext = _panelViewModel.PanelContext;
            _priceOnTopAnimation = new SlowStopAnimation();
            _pixelPriceAnimation = new SlowStopAnimation();

            _initial = _panelContext.YTransformation;
        }

        public void StopAnimation()
        {
            _started = false;
        }

        private void OnAnimationFrame()
        {
            // Past the end time, the target object itself is written and the animation marks
            // itself finished, so the last state equals the requested target, not the animations'
            // final output.
            if (DateTime.UtcNow >= _endTime && _targetYTransformation != null)
            {
                _panelContext.YTransformation = _targetYTransformation;
                _started = false;
                return;
            }

            var priceOnTop = _priceOnTopAnimation.GetCurrentValue();
            var pixelPrice = _pixelPriceAnimation.GetCurrentValue();

            var yTransformation = new YTransformation(priceOnTop, pixelPrice);
            _panelContext.YTransformation = yTransformation;
        }

        public void AnimateTo(IYTransformation yTransformation, int animationTimeMilliseconds)
        {
            using (SystemTrace.Measure())
            {
                // Applying a frame of the running animation puts its current intermediate position
                // into the context. StartAnimation then reads that position as its start, so the
                // chart does not jump back to the old start.
                if (_started) OnAnimationFrame();
                StartAnimation(yTransformation, animationTimeMilliseconds);
            }
        }

        private void StartAnimation(IYTransformation targetYTransformation, int animationTimeMilliseconds)
        {
            using (SystemTrace.Measure())
            {
                // This must run before _initial is read, because it may replace the context's
                // transformation with a shifted one.
                MoveChartToVisibleAreaIfNeeded(targetYTransformation);

                _initial = _panelContext.YTransformation;

                var animationTime = TimeSpan.FromMilliseconds(animationTimeMilliseconds);
                // With 300 ms, the end is now plus 300 ms. With 0 ms, the end is now, so the next
                // frame writes the target directly.
                _endTime = DateTime.UtcNow + animationTime;

                _priceOnTopAnimation.Start(_initial.PriceOnTop, targetYTransformation.PriceOnTop, animationTime);
                _pixelPriceAnimation.Start(_initial.PixelPrice, targetYTransformation.PixelPrice, animationTime);

                _targetYTransformation = targetYTransformation;
                _started = true;
            }
        }

        private void MoveChartToVisibleAreaIfNeeded(IYTransformation targetYTransformation)
        {
            using (SystemTrace.Measure())
            {
                var initial = _panelContext.YTransformation;
                var height = _panelViewModel.VerticalSizeProvider.HeightInPixels;

                // When the current and target ranges cross at this panel height, the chart is
                // animated from where it is, with no shift.
                if (initial.Crosses(targetYTransformation, height)) return;

                var initialTopPrice = initial.PriceOnTop;
                var initialBottomPrice = initial.GetPriceByPixel(height);
                var targetBottomPrice = targetYTransformation.GetPriceByPixel(height);
                var targetTopPrice = targetYTransformation.PriceOnTop;

                // Target lies below. Example: current top 120 and bottom 100, target top 80. The
                // delta is 80 − 100 = −20, the gap between the current bottom and the target top,
                // and TryMoveByPrice is asked to move by it.
                if (initialTopPrice > targetTopPrice)
                {
                    var priceDelta = targetTopPrice - initialBottomPrice;
                    IYTransformation yTransformation = initial.TryMoveByPrice(priceDelta);
                    _panelContext.YTransformation = yTransformation;
                }
                else
                {
                    // Target lies above, or the tops are equal. The delta is the gap from the
                    // current top to the target bottom. Example: current top 100, target bottom
                    // 130, delta 30.
                    var priceDelta = targetBottomPrice - initialTopPrice;
                    IYTransformation yTransformation = initial.TryMoveByPrice(priceDelta);
                    _panelContext.YTransformation = yTransformation;
                }
            }
        }
    }
}
