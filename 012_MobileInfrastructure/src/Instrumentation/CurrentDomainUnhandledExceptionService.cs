/*
 * Forwards the AppDomain's unhandled exceptions to its own UnhandledException event, subscribing
 * in the constructor and unsubscribing in Dispose.
 */
using System;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Instrumentation;

public class CurrentDomainUnhandledExceptionService : ICurrentDomainUnhandledExceptionService
{
	public CurrentDomainUnhandledExceptionService()
	{
		AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
	}

	private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
	{
		var exception = unhandledExceptionEventArgs.ExceptionObject as Exception;

		// ExceptionObject is typed as object and may not be an Exception, so a placeholder
		// Exception is raised instead and handlers always get a non-null argument.
		UnhandledException.Raise(exception ?? new Exception("Unhandled exception occurred which was not an exception"));
	}

	public event Action<Exception>? UnhandledException;

	public void Dispose()
	{
		AppDomain.CurrentDomain.UnhandledException -= CurrentDomainOnUnhandledException;
	}
}
