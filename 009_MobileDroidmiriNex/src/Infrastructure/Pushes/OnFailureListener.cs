/*
 * Adapts a .NET Action to the Google Play services task-failure callback, passing the failed
 * task's Java exception to the action unchanged.
 */
using Android.Gms.Tasks;
using Java.Lang;
using System;
using Object = Java.Lang.Object;

namespace Mobile.Droid.miriNex.Infrastructure.Pushes
{
    public class OnFailureListener : Object, IOnFailureListener
    {
        private readonly Action<Java.Lang.Exception> _action;

        public OnFailureListener(Action<Java.Lang.Exception> action)
        {
            _action = action;
        }

        public void OnFailure(Java.Lang.Exception e)
        {
            _action(e);
        }
    }
}
