using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.LocalizedStrings;

namespace Mobile.Infrastructure.Instrumentation;

/// <summary>
/// Handles the exceptions nothing else caught: the platform may first translate an exception, an
/// ignorable one is only logged, any other is logged as a crash under an id, reported to the other
/// crash systems, and then the platform ends the handling (OnHandleFinished).
/// </summary>
public abstract class MobileExceptionHandler : IMobileExceptionHandler, IDisposable
{
	private static readonly ILogger Logger = LoggerFactory.GetClassLogger(nameof(MobileExceptionHandler));

	private readonly ICurrentDomainUnhandledExceptionService _currentDomainUnhandledExceptionService;
	private bool _isInitialized;

	protected MobileExceptionHandler(ICurrentDomainUnhandledExceptionService currentDomainUnhandledExceptionService)
	{
		_currentDomainUnhandledExceptionService = currentDomainUnhandledExceptionService;
	}

	public virtual void Initialize()
	{
		if (_isInitialized)
		{
			return;
		}

		_isInitialized = true;
		_currentDomainUnhandledExceptionService.UnhandledException += OnUnhandledException;
	}

	/// <summary>
	/// Runs on the calling thread (the runtime may end the process once an unhandled-exception
	/// callback returns); the returned task is complete when the handling is.
	/// </summary>
	public Task Handle(Exception exception)
	{
		var transformed = EnrichLogAndTransformPlatformSpecificExceptionIfNeeded(exception) ?? exception;

		if (IsExceptionIgnorable(transformed))
		{
			Logger.Info(transformed, "Ignorable unhandled exception");
			return Task.CompletedTask;
		}

		var exceptionId = Guid.NewGuid().ToString("N");
		Logger.Error(transformed, $"Unhandled exception {exceptionId}", true);
		ReportExceptionToOtherCrashSystems(exceptionId, transformed);
		OnHandleFinished(GetErrorType(transformed));
		return Task.CompletedTask;
	}

	protected virtual Exception EnrichLogAndTransformPlatformSpecificExceptionIfNeeded(Exception exception) => exception;

	/// <summary>
	/// A cancellation is no crash.
	/// </summary>
	protected virtual bool IsExceptionIgnorable(Exception exception) =>
		exception is OperationCanceledException
		|| exception is AggregateException aggregate && aggregate.Flatten().InnerExceptions is { Count: > 0 } inner && inner.All(e => e is OperationCanceledException);

	protected virtual void ReportExceptionToOtherCrashSystems(string exceptionId, Exception exception)
	{
		Logger.Flush();
	}

	protected abstract void OnHandleFinished(ErrorType errorType);

	protected static string GetErrorMessage(ErrorType errorType) => errorType switch
	{
		ErrorType.OutOfMemory => MobileStrings.AnErrorOccurredWeApologizeForTheInconvenience,
		_ => MobileStrings.ErrorReportHasBeenSent_PleaseRelaunchApplication
	};

	private static ErrorType GetErrorType(Exception exception) =>
		exception is OutOfMemoryException || exception.GetType().Name.Contains("OutOfMemory", StringComparison.Ordinal)
			? ErrorType.OutOfMemory
			: ErrorType.Crash;

	private void OnUnhandledException(Exception exception) => _ = Handle(exception);

	public virtual void Dispose()
	{
		if (_isInitialized)
		{
			_currentDomainUnhandledExceptionService.UnhandledException -= OnUnhandledException;
			_isInitialized = false;
		}
	}
}
