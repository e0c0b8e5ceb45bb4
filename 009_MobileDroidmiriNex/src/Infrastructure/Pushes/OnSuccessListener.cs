/*
 * Adapts a .NET Action to the Google Play services task-success callback, handing the action the
 * task result as text.
 */
using Android.Runtime;
using Android.Gms.Tasks;
using Java.Lang;
using System;
using Object = Java.Lang.Object;

namespace Mobile.Droid.miriNex.Infrastructure.Pushes
{
    public class OnSuccessListener : Object, IOnSuccessListener
    {
        private readonly Action<string?> _action;

        public OnSuccessListener(Action<string?> action)
        {
            _action = action;
        }

        public void OnSuccess(Object? result)
        {
            // ToString turns the Java task result into a .NET string, which is how PushTokenSource
            // receives the token.
            _action(result.ToString());
        }
    }
}
