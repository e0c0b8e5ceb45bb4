/*
 * Runs dispatcher work on the Android application's main SynchronizationContext. When the caller
 * is already on that context, work may run inline; otherwise one callback is posted, and it calls
 * the base ExecuteNext.
 */
using System.Threading;
using Core.Binding.Core;
using AndroidApplication = Android.App.Application;

namespace Mobile.Droid.miriNex.CoreBinding
{
    public class MvxAndroidUIThreadDispatcher : MvxUIThreadDispatcher
    {
        private readonly SendOrPostCallback _cachedCallbackToAvoidAllocations;

        public MvxAndroidUIThreadDispatcher()
        {
            // The delegate is built once, so every post reuses it instead of allocating a new
            // callback each time.
            _cachedCallbackToAvoidAllocations = new SendOrPostCallback(ExecuteNext);
        }

        protected override void PostDelegateToNativeContext()
            => AndroidApplication.SynchronizationContext.Post(_cachedCallbackToAvoidAllocations, null);

        private void ExecuteNext(object state)
            => base.ExecuteNext();

        protected override bool CanExecuteInline()
            => AndroidApplication.SynchronizationContext == SynchronizationContext.Current;
    }
}
