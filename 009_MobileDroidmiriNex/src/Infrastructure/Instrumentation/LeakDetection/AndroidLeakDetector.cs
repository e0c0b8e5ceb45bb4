/*
 * Sets a process-wide StrictMode VM policy that limits how many live instances may exist of the
 * main activity and of five app view classes. When a count goes over its limit, StrictMode logs
 * the violation and passes it to the supplied listener through an executor that runs it at once.
 * All of this happens in the constructor.
 */
using System;
using Android.OS;
using Android.Runtime;
using Mobile.Droid.miriNex.Views.Apps.ChatApp;
using Mobile.Droid.miriNex.Views.Apps.CopyApp;
using Mobile.Droid.miriNex.Views.Apps.FundsManagementApp;
using Mobile.Droid.miriNex.Views.Apps.TradeApp.TradeTabs;
using Mobile.Droid.miriNex.Views.Blotter;
using Mobile.Droid.miriNex.Views.Main;

namespace Mobile.Droid.miriNex.Infrastructure.Instrumentation.LeakDetection
{
	public class AndroidLeakDetector
	{
		/// <summary>
		/// A violation is reported when more than four MainActivity instances are alive, or more
		/// than twenty instances of any one of the listed view classes.
		/// </summary>
		private const int InstanceLimitForMainActivity = 4;
		private const int InstanceLimitForFragments = 20;

		public AndroidLeakDetector(Func<MainActivityLeakDetectedListener> mainActivityLeakDetectedListenerFactory)
		{
			var executor = new MainActivityLeakDetectedExecutor();
			// The factory is called exactly once here, and that one listener receives every
			// violation under this policy.
			var mainActivityLeakDetectedListener = mainActivityLeakDetectedListenerFactory();
			// SetVmPolicy replaces any VM policy set before, so any other VM checks would have to
			// be added to this builder.
			StrictMode.SetVmPolicy(new StrictMode.VmPolicy.Builder()
				.SetClassInstanceLimit(Java.Lang.Class.FromType(typeof(MainActivity)),
					InstanceLimitForMainActivity)
				.SetClassInstanceLimit(Java.Lang.Class.FromType(typeof(TradeAppView)),
					InstanceLimitForFragments)
				.SetClassInstanceLimit(Java.Lang.Class.FromType(typeof(CopyAppView)),
					InstanceLimitForFragments)
				.SetClassInstanceLimit(Java.Lang.Class.FromType(typeof(BlotterAppView)),
					InstanceLimitForFragments)
				.SetClassInstanceLimit(Java.Lang.Class.FromType(typeof(FundsManagementAppView)),
					InstanceLimitForFragments)
				.SetClassInstanceLimit(Java.Lang.Class.FromType(typeof(ChatAppView)),
					InstanceLimitForFragments)
				.PenaltyListener(executor, mainActivityLeakDetectedListener)
				.PenaltyLog()
				.Build());
		}
	}
}
