#nullable enable
using Android.Content;
using AndroidX.Core.App;
using Application = Android.App.Application;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Droid.miriNex.Services;

/// <summary>
/// Provides functionality to close the notification referenced by an intent.
/// </summary>
public static class CloseNotificationService
{
	public const string NotificationIdIntentExtraKey = "notificationId";

	/// <summary>
	/// -1 means the intent has no id extra. A notification to be closed must use some other id.
	/// </summary>
	private const int NoNotificationId = -1;
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger("CloseNotificationService");

	/// <summary>
	/// Closes a notification if necessary based on the provided intent.
	/// </summary>
	/// <param name="intent">The intent containing notification details (can be null).</param>
	public static void CloseNotificationIfNeeded(Intent? intent)
	{
		if (intent == null)
		{
			return;
		}

		var notificationId = intent.GetIntExtra(NotificationIdIntentExtraKey, NoNotificationId);
		// Intents without the extra are ignored, so this can be called for every incoming intent.
		if (notificationId == NoNotificationId)
		{
			return;
		}

		_logger.Info($"Close notification with id: {notificationId}");
		// This cancels by id with no tag, so a notification posted with a tag is not matched.
		NotificationManagerCompat.From(Application.Context).Cancel(notificationId);
	}
}
