using System;
using Android.OS;
using AndroidX.Fragment.App;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class FragmentManagerExtensions
    {
        /// <summary>
        /// Runs the action once, on the main looper, after the transactions committed so far have been
        /// executed: commits are queued on the main looper, so a later post runs after them.
        /// </summary>
        public static void ExecuteOnceWhenCommitted(this FragmentManager fragmentManager, Action action)
        {
            new Handler(Looper.MainLooper).Post(() =>
            {
                if (!fragmentManager.IsDestroyed)
                {
                    fragmentManager.ExecutePendingTransactions();
                }

                action();
            });
        }
    }
}
