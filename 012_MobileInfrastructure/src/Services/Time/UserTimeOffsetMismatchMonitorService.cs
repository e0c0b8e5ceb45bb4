/*
 * Compares the device's UTC offset with the offset the user chose for showing times and, when they
 * differ, asks in a modal dialog whether to switch. A check runs on construction and again each
 * time the app comes to the foreground, always through one singular async operation. OK adopts the
 * device offset, and Don't ask again silences the prompt. Any other answer records a decline,
 * which holds the prompt back for a day unless the device offset changes again.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Async;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Persistence;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Application.States;
using Mobile.ViewModels.Services.Dialogs;
namespace Mobile.Infrastructure.Services.Time;
[Export(typeof(IUserTimeOffsetMismatchMonitorService))]
public class UserTimeOffsetMismatchMonitorService:IUserTimeOffsetMismatchMonitorService,IDisposable
{
	private const int HoursInDay = 24;

	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(UserTimeOffsetMismatchMonitorService));

	private readonly IDialogService _dialogService;
	private readonly IForegroundApplicationState _foregroundApplicationState;
	private readonly ILocalTimeService _localTimeService;
	private readonly ISingularAsyncOperation _singularAsyncOperation;
	private readonly IUserTimeOffsetMismatchPersistenceService _userTimeOffsetMismatchPersistenceService;
	private readonly IUserTimeService _userTimeService;

	public UserTimeOffsetMismatchMonitorService(IDialogService dialogService,IUserTimeService userTimeService,ILocalTimeService localTimeService,
        IForegroundApplicationState foregroundApplicationState,
        ISingularAsyncOperationFactory singularAsyncOperationFactory,
        IUserTimeOffsetMismatchPersistenceService userTimeOffsetMismatchPersistenceService)
	{
		_dialogService=dialogService;
		_userTimeService=userTimeService;
		_localTimeService=localTimeService;
		_foregroundApplicationState=foregroundApplicationState;
		_userTimeOffsetMismatchPersistenceService=userTimeOffsetMismatchPersistenceService;
		// Every check, whether from construction, activation or the public method, starts through
		// this one operation that wraps CheckTimeZoneAndShowDialog.
		_singularAsyncOperation=singularAsyncOperationFactory.Create(nameof(UserTimeOffsetMismatchMonitorService),CheckTimeZoneAndShowDialog);

		_foregroundApplicationState.Activated+=OnForegroundApplicationStateActivated;

		CheckTimeZoneAndShowDialogIfNeeded();
	}

	public void CheckTimeZoneAndShowDialogIfNeeded() =>
		_singularAsyncOperation.Start();

	private void OnForegroundApplicationStateActivated()
	{
		_logger.Info("App activated, checking time zone");
		CheckTimeZoneAndShowDialogIfNeeded();
	}

	private async Task CheckTimeZoneAndShowDialog(IPublicCancellationToken cancellationToken)
	{
		// Both values are read once, so the comparison, the dialog text and any recorded decline
		// all use the same snapshot.
		var localUtcNow=_localTimeService.LocalUtcNow;
		var currentLocalTimeOffset=_localTimeService.TimeOffset;

		if(!ShouldShowPrompt(currentLocalTimeOffset,localUtcNow))
			return;

		_logger.Info($"User time offset: {_userTimeService.UserTimeOffset}, Local time offset: {currentLocalTimeOffset}");
		// The title names the device offset to switch to; the message shows the offset currently
		// in use.
		var changeYourTimeZone=string.Format(LocalizedStrings.MobileStrings.ChangeYourTimeZoneTo_0,currentLocalTimeOffset.GetShortOffsetName());
		var appWillDisplayTimeZone=string.Format(LocalizedStrings.MobileStrings.AppWillDisplayTimeBasedOnThisTimeZoneCurrentColon_0,_userTimeService.UserTimeOffset.GetShortOffsetName());
		var result=await _dialogService.ShowModalConfirmationWithDoNotAskAsync(changeYourTimeZone,appWillDisplayTimeZone);

		// An unsuccessful dialog result stores nothing, so the prompt can return on the next
		// check.
		if(result.IsSuccess)
		{
			switch(result.Value)
			{
				case DialogButton.Ok:
					_logger.Info("User confirmed time zone change");
					// Adopting the device offset makes the two offsets equal, so later checks stop
					// at the equality test in ShouldShowPrompt.
					_userTimeService.UserTimeOffset=currentLocalTimeOffset;

					break;
				case DialogButton.DoNotAskAgain:
					_logger.Info("User selected 'Don't ask again'");
					_userTimeOffsetMismatchPersistenceService.IsDoNotShowAgainPressed=true;

					break;
				default:
					_logger.Info("User rejected time zone change");
					// Any button other than OK or Don't ask again counts as a decline, storing
					// this device offset and the UTC time of this check.
					_userTimeOffsetMismatchPersistenceService.RecordDecline(currentLocalTimeOffset,localUtcNow);

					break;
			}
		}
	}

	private bool ShouldShowPrompt(TimeSpan currentLocalTimeOffset,DateTime localUtcNow)
	{
		// A UI-test switch turns the prompt off entirely.
		if(UITestsStrings.DoNotShowTimezoneMismatchDialog)
			return false;

		if(_userTimeService.UserTimeOffset==currentLocalTimeOffset)
			return false;

		if(_userTimeOffsetMismatchPersistenceService.IsDoNotShowAgainPressed)
			return false;

		var lastDetectedLocalTimeOffset=_userTimeOffsetMismatchPersistenceService.LastDetectedLocalTimeOffset;

		// A missing decline is judged by the default decline time below. A new device offset
		// prompts at once.
		if(lastDetectedLocalTimeOffset!=currentLocalTimeOffset)
			return true;

		// Example: a decline recorded at 10:00 UTC with the same device offset. A check at 09:00
		// the next day gives 23 hours and no prompt; one at 10:00 gives 24 and prompts. Default
		// means no decline was ever stored.
		var lastDeclinedDateTime=_userTimeOffsetMismatchPersistenceService.LastDeclinedDateTime;

		return lastDeclinedDateTime==default
			||(localUtcNow-lastDeclinedDateTime).TotalHours>=HoursInDay;
	}

	/// <summary>
	/// Detaches from activation events before disposing the operation.
	/// </summary>
	public void Dispose()
	{
		_foregroundApplicationState.Activated-=OnForegroundApplicationStateActivated;
		_singularAsyncOperation.Dispose();
	}
}
