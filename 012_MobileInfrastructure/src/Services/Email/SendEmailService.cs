/*
 * Opens the platform email composer on the UI thread with a prefilled message. SendEmailAsync
 * schedules the work through the dispatcher and returns a completion-source task. That task
 * completes with true after ComposeAsync returns, or with false after the failure is logged and an
 * error dialog naming the recipient is shown. Exceptions from composing never fault the returned
 * task.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Microsoft.Maui.ApplicationModel.Communication;
using Mobile.Domain.Services.Email;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.Infrastructure.Services.Email;

[Export(typeof(ISendEmailService))]
public class SendEmailService: ISendEmailService
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SendEmailService));
	private readonly IDialogService _dialogService;
	private readonly IUIThreadDispatcher _uiThreadDispatcher;

	public SendEmailService(IDialogService dialogService, IUIThreadDispatcher uiThreadDispatcher)
	{
		_dialogService = dialogService;
		_uiThreadDispatcher = uiThreadDispatcher;
	}

	public Task SendEmailAsync(string recipient, string subject, string body)
	{
		var taskCompletionSource = new TaskCompletionSource<bool>();
		// The returned task completes only when this scheduled lambda runs, because nothing else
		// sets the completion source.
		_uiThreadDispatcher.TryExecuteSyncOrSchedule( async () =>
		{
			var message = new EmailMessage
			{
				To = recipient.AsList(),
				Subject = subject,
				Body = body
			};

			try
			{
				await Microsoft.Maui.ApplicationModel.Communication.Email.ComposeAsync(message);
				taskCompletionSource.TrySetResult(true);
			}
			catch (Exception exception)
			{
				_logger.Warn(exception, "Error during sending copy help email");
				_logger.DevError("Email sending issue");
				await ShowErrorAsync(recipient);
				// Set only after the error dialog closes, so a caller awaiting the task resumes
				// after the user has seen the error.
				taskCompletionSource.TrySetResult(false);
			}
		}, nameof(SendEmailAsync), PublicCancellationToken.None);

		return taskCompletionSource.Task;
	}

	public async Task ShowErrorAsync(string recipient)
	{
		await _dialogService.ShowMessageBoxAsync(MobileStrings.Error, string.Format(MobileStrings.Copy_CantOpenEmailApplication_0_, recipient), MobileStrings.OK);
	}
}
