/*
 * Adapts a .NET Action to the Google Play services task-cancelled callback. It derives from
 * Java.Lang.Object so it can be passed into Java.
 */
using Android.Gms.Tasks;
using Java.Lang;
using System;
using Object = Java.Lang.Object;

namespace Mobile.Droid.miriNex.Infrastructure.Pushes
{
    public class OnCancelledListener : Object, IOnCanceledListener
    {
        private readonly Action _action;

        public OnCancelledListener(Action action)
        {
            _action = action;
        }

        public void OnCanceled()
        {
            _action();
        }
    }
}
