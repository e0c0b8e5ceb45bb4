/*
 * Adapts Android's animator update listener interface to a C# event, passing each frame's
 * ValueAnimator to every subscriber.
 */
using Android.Animation;
using System;
using Android.Runtime;

namespace Mobile.Droid.miriNex.ChartAnimation;

public class AnimatorUpdateListener : Java.Lang.Object, ValueAnimator.IAnimatorUpdateListener
{
    public event Action<ValueAnimator> AnimationUpdate;
    
    public void OnAnimationUpdate(ValueAnimator animation) => AnimationUpdate?.Invoke(animation);
}
