using System;
using System.IO;
using System.Threading;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.FileManagement;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Instrumentation.Log;
using Mobile.Infrastructure.FileManagement;

namespace Mobile.Infrastructure.Instrumentation;

/// <summary>
/// Service that monitors for automatic logouts and saves log files when they occur.
/// 
/// File management:
/// - Saves to: {cacheDirectory}/last_logout.log
/// - File is overwritten with each new logout occurrence
/// - Contains logs from the most recent logout event only
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAutoLogoutLogService))]
public class AutoLogoutLogService : IAutoLogoutLogService
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AutoLogoutLogService));
	
	private readonly IAppDataDirectoryProvider _appDataDirectoryProvider;
	private readonly ICIdLoginService _cIdLoginService;
	private readonly ICIdMainConnectionManager _cIdMainConnectionManager;
	private readonly ILogServiceProvider _logServiceProvider;
	private readonly IFileService _fileService;
	
	private CancellationTokenSource? _cancellationTokenSource;

	public AutoLogoutLogService(ICIdLoginService cIdLoginService,
		ICIdMainConnectionManager cIdMainConnectionManager,
		ILogServiceProvider logServiceProvider,
		IFileService fileService,
		IAppDataDirectoryProvider appDataDirectoryProvider)
	{
		_cIdLoginService = cIdLoginService;
		_cIdMainConnectionManager = cIdMainConnectionManager;
		_logServiceProvider = logServiceProvider;
		_fileService = fileService;
		_appDataDirectoryProvider = appDataDirectoryProvider;

		// Three separate signals count as a logout. One logout can raise more than one of them,
		// and each save replaces the file from the previous one.
		_cIdLoginService.AuthTokenChanged += OnAuthTokenChanged;
		_cIdMainConnectionManager.CtidIsNotAuthenticatedEventReceived += OnCtidIsNotAuthenticatedEventReceived;
		_cIdMainConnectionManager.ConnectionLost += OnConnectionLost;

		_logger.Info("AutoLogoutLogService initialized");
	}

	/// <summary>
	/// Only a change to null counts; a token changing to another value is ignored.
	/// </summary>
	private void OnAuthTokenChanged()
	{
		// An auth token set to null indicates logout
		if (_cIdLoginService.AuthToken == null)
		{
			_logger.Info("Auth token set to null while user was logged in - automatic logout detected");
			SaveLogsToFile("auth_token_null");
		}
	}

	private void OnCtidIsNotAuthenticatedEventReceived()
	{
		// This indicates the token is no longer valid - likely automatic logout
		_logger.Info("Token not authenticated event received - automatic logout detected");
		SaveLogsToFile("token_not_authenticated");
	}

	/// <summary>
	/// Counts only if a user is still set as logged in when the connection drops.
	/// </summary>
	private void OnConnectionLost()
	{
		// Connection lost when user was logged in might indicate automatic logout
		if(_cIdMainConnectionManager.LoggedInUser != null) // User was logged in
		{
			_logger.Info("Connection lost while user was logged in - possible automatic logout");
			SaveLogsToFile("connection_lost");
		}
	}

	/// <summary>
	/// Called fire-and-forget from event handlers. Every failure is caught and logged, because an
	/// exception escaping an async void method would reach the unhandled exception handler.
	/// </summary>
	private async void SaveLogsToFile(string reason)
	{
		try
		{
			// A newer save cancels a write still running from an earlier one, so the file ends up
			// holding the latest reason and logs.
			_cancellationTokenSource?.CancelAndDispose();
			_cancellationTokenSource = new CancellationTokenSource();

			var logAsBigString = _logServiceProvider.GetLogService().GetLogs();
			
			// With no log text, any file from an earlier logout is left in place.
			if (string.IsNullOrEmpty(logAsBigString))
			{
				_logger.Warn("No logs to save");
				return;
			}

			// Use cache directory for temporary logout logs (safe for temporary data)
			var cacheDirectory = _appDataDirectoryProvider.CacheDirectory;
			
			// Ensure directory exists
			_fileService.CreateDirectoryIfNeeded(cacheDirectory);

			var fileName = "last_logout.log";
			var filePath = Path.Combine(cacheDirectory, fileName);
			
			// Clean up any existing logout logs first (overwrite previous)
			_fileService.TryDeleteFile(filePath);

			// The first line holds the reason and the full log text follows it.
			await _fileService.WriteAllTextAsync(filePath, $"Logout reason: {reason}{Environment.NewLine}{logAsBigString}", _cancellationTokenSource.Token);
		}
		catch (Exception ex)
		{
			_logger.Warn(ex, "Failed to save logout logs to file");
		}
	}

	public void Dispose()
	{
		_cIdLoginService.AuthTokenChanged -= OnAuthTokenChanged;
		_cIdMainConnectionManager.CtidIsNotAuthenticatedEventReceived -= OnCtidIsNotAuthenticatedEventReceived;
		_cIdMainConnectionManager.ConnectionLost -= OnConnectionLost;
	}
}

/// <summary>
/// Interface for the auto logout log service
/// </summary>
public interface IAutoLogoutLogService : IDisposable
{
} 
