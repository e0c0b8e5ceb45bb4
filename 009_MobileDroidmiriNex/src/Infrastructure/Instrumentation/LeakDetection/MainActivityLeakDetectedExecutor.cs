/*
 * An executor that runs each command immediately on the calling thread and ignores null commands.
 */
using System;
using Android.Runtime;
using Java.Lang;
using Java.Util.Concurrent;

namespace Mobile.Droid.miriNex.Infrastructure.Instrumentation.LeakDetection
{
	public class MainActivityLeakDetectedExecutor : Java.Lang.Object, IExecutor
	{
		public void Execute(IRunnable? command)
		{
			command?.Run();
		}
	}
}
