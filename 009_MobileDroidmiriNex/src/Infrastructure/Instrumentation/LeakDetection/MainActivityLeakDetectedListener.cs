/*
 * Handles StrictMode VM violations by logging each one and then showing a message box with its
 * text. The log goes to the class logger when LoggerFactory returns one, and to Android's Log
 * otherwise. The message box waits until app services are initialized and runs on the main thread.
 * The provider for that comes in a Lazy and is resolved on the first violation.
 */
using System;
using Android.OS;
using Android.OS.Strictmode;
using Android.Runtime;
using Android.Util;
using Core.Tools.Application;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Infrastructure;
using Mobile.LocalizedStrings;
using StrictMode = Android.OS.StrictMode;

namespace Mobile.Droid.miriNex.Infrastructure.Instrumentation.LeakDetection
{
	public class MainActivityLeakDetectedListener : Java.Lang.Object, StrictMode.IOnVmViolationListener
	{
		private readonly Lazy<IAppServicesInitializedTaskProvider> _appServicesInitializedTaskProviderLazy;

		public MainActivityLeakDetectedListener(Lazy<IAppServicesInitializedTaskProvider> appServicesInitializedTaskProviderLazy)
		{
			_appServicesInitializedTaskProviderLazy = appServicesInitializedTaskProviderLazy;
		}
		
		/// <summary>
		/// The logger is not cached; every read asks LoggerFactory again.
		/// </summary>
		private static ILogger? Logger
		{
			get { return LoggerFactory.GetClassLogger(nameof(MainActivityLeakDetectedListener)); }
		} 
		
		public void OnVmViolation(Violation? violation)
		{
			// A null violation is ignored, and nothing is logged or shown.
			if (violation == null)
			{
				return;
			}

			// LocalizedMessage can be null; in that case the fixed text is used for both the log
			// and the dialog.
			var violationMessage = violation.LocalizedMessage ?? "Leak detected";
			LogAndSendToObdaVia(violationMessage);
			ShowDialog(violationMessage);
		}

		private void ShowDialog(string message)
		{
			// The callback is only scheduled here. It runs on the main thread once initialization
			// is done, and it is given no cancellation.
			_appServicesInitializedTaskProviderLazy.Value
				.ExecuteInMainThreadWhenInitialized(() =>
				{
					CommonInfrastructureServices.DialogService.ShowMessageBoxAsync(
						"Leak Detected",
						"Error was sent to obdaVia:\n" + message, MobileStrings.OK);
				}, nameof(MainActivityLeakDetectedListener) + "." + nameof(ShowDialog), PublicCancellationToken.None);
		}

		private static void LogAndSendToObdaVia(string message)
		{
			if (Logger is not null)
			{
				Logger.Info(message);
				// The full message is logged at info level, followed by a fixed DevError entry.
				Logger.DevError("Leak detected");
			}
			else
			{
				// This fallback writes at debug priority, with the class name as the tag.
				Log.WriteLine(LogPriority.Debug, nameof(MainActivityLeakDetectedListener), message); 
			}
		}
	}
}
