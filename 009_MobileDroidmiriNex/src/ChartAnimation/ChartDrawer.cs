/*
 * Draws a chart line on a view's canvas, either all at once or as a stroke that grows over half a
 * second. Callers pass points and a color to one of the two Start methods. These store them, set
 * the draw mode, and then either start the ValueAnimator or invalidate the view. On each animator
 * frame the current fraction is stored and the view is invalidated. The host's OnDraw call then
 * chooses DrawStroke or DrawAnimatedStroke by mode, and the animator's end event restores full
 * length and the no-animation mode.
 */
using System;
using Android.Animation;
using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using Core.Tools.Chart;
using Mobile.Droid.miriNex.Extensions;
using PointF = Core.Tools.Chart.PointF;

namespace Mobile.Droid.miriNex.ChartAnimation;

public class ChartDrawer
{
    /// <summary>
    /// Length of one grow-in run, in milliseconds.
    /// </summary>
    private const int LineAnimationDuration = 500;
    private const int FullLengthFraction = 1;

    //to prevent any other point was requested to draw in animated and animation in progress at same time
    private bool _animatedDrawRequested;
    private PointF[] _canvasPoints;
    private Color _lineColor;
    private readonly View _view;
    private readonly ValueAnimator _lineAnimator;
    /// <summary>
    /// Share of the line drawn in animated mode, from 0 to 1. It stays at 1 outside a run, so a
    /// finished line is complete.
    /// </summary>
    private float _animatableLengthFraction = FullLengthFraction;
    private DrawMode _currentDrawMode = DrawMode.NoAnimation;

    public ChartDrawer(View view)
    {
        _view = view;
        _lineAnimator = SetupLineAnimator();
        
        SetupDrawStages();
    }

    private void SetupDrawStages()
    {
        _currentDrawMode = DrawMode.NoAnimation;

        // The start event resets the fraction to 0, so the first frame cannot draw the length left
        // from an earlier run.
        _lineAnimator.AnimationStart += (_, _) =>
        {
            _animatableLengthFraction = 0;
            _currentDrawMode = DrawMode.AnimateStroke;
        };

        _lineAnimator.AnimationEnd += (_, _) =>
        {
            _animatableLengthFraction = FullLengthFraction;
            _currentDrawMode = DrawMode.NoAnimation;
            // Clearing the flag here is what lets StartDrawingWithoutAnimation draw directly again
            // once a run has ended.
            _animatedDrawRequested = false;
        };
    }

    private ValueAnimator SetupLineAnimator()
    {
        var animator = ValueAnimator.OfFloat(0, FullLengthFraction);
        animator.SetDuration(LineAnimationDuration);
        animator.SetInterpolator(new AccelerateDecelerateInterpolator());

        var animationListener = new AnimatorUpdateListener();
        animationListener.AnimationUpdate += (animator) =>
        {
            // AnimatedValue is boxed. With OfFloat(0, 1) and the accelerate-decelerate
            // interpolator, it rises slowly, speeds up, then slows toward 1.
            _animatableLengthFraction = (float)animator.AnimatedValue;
            _view.Invalidate();
        };
        animator.AddUpdateListener(animationListener);

        return animator;
    }

    public void StartDrawingWithAnimation(PointF[] canvasPoints, Color color)
    {
        // Set before Start, so a plain draw request that arrives before the end event is sent back
        // into the animated path.
        _animatedDrawRequested = true;
        _canvasPoints = canvasPoints;
        _lineColor = color;
        _currentDrawMode = DrawMode.AnimateStroke;
        _lineAnimator.Start();
    }
    
    public void StartDrawingWithoutAnimation(PointF[] canvasPoints, Color color)
    {
        // While an animated run is pending or playing, a plain request calls
        // StartDrawingWithAnimation with the new points and color, so the line is not snapped to
        // full length in the middle of a run.
        if (_animatedDrawRequested)
        {
            StartDrawingWithAnimation(canvasPoints, color);
            return;
        }
        
        _canvasPoints = canvasPoints;
        _lineColor = color;
        _currentDrawMode = DrawMode.NoAnimation;
        
        _view.Invalidate();
    }

    public void OnDraw(Canvas canvas)
    {
        // Nothing is drawn before the first Start call, or when the point array is empty.
        if (_canvasPoints == null || _canvasPoints.Length == 0)
            return;

        switch (_currentDrawMode)
        {
            case DrawMode.AnimateStroke:
                canvas.DrawAnimatedStroke(_canvasPoints, _lineColor, _animatableLengthFraction);
                break;
            case DrawMode.NoAnimation:
                canvas.DrawStroke(_canvasPoints, _lineColor);
                break;
            default:
                // Reached only for a DrawMode value other than the two handled here.
                throw new ArgumentOutOfRangeException();
        }
    }
}
