/*
 * Lets C# delegates serve as a ViewPropertyAnimator's start or end action by wrapping them in a
 * Java Runnable. A null action is skipped, and the animator is returned either way so calls can
 * chain.
 */
using System;
using Android.Views;
using Java.Lang;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class ViewPropertyAnimatorExtensions
    {
        public static ViewPropertyAnimator WithStartAction(this ViewPropertyAnimator viewPropertyAnimator, Action action)
        {
            if (action != null)
            {
                viewPropertyAnimator.WithStartAction(new Runnable(action));
            }

            return viewPropertyAnimator;
        }

        public static ViewPropertyAnimator WithEndAction(this ViewPropertyAnimator viewPropertyAnimator, Action action)
        {
            if (action != null)
            {
                viewPropertyAnimator.WithEndAction(new Runnable(action));
            }

            return viewPropertyAnimator;
        }
    }
}
