/*
 * Turns an app-level notification into an Android system notification and posts it. Show builds
 * the notification on the default channel with a tap intent that relaunches the app carrying the
 * notification's link. It can add up to two action buttons, vibration and sound. It downloads an
 * optional image and renders collapsed and expanded custom layouts before posting. Each
 * notification gets a fresh id from the generator, and that id is also written into every intent's
 * action and extras. Any exception inside Show is logged and swallowed.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Provider;
using Android.Widget;
using AndroidX.Core.App;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Connection.Http;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure.Services;
using Mobile.Infrastructure.Notifications;
using System;
using System.Threading.Tasks;

namespace Mobile.Droid.miriNex.Infrastructure.Notifications
{
    public class PlatformNotificationService : IPlatformNotificationService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PlatformNotificationService));

        private readonly IDownloadService _downloadService;
        private readonly INotificationIdGenerator _notificationIdGenerator;
        private readonly INotificationsDefaultChannelProvider _notificationsDefaultChannelProvider;

        public PlatformNotificationService(
            INotificationsDefaultChannelProvider notificationsDefaultChannelProvider,
            INotificationIdGenerator notificationIdGenerator,
            IDownloadService downloadService)
        {
            _notificationsDefaultChannelProvider = notificationsDefaultChannelProvider;
            _notificationIdGenerator = notificationIdGenerator;
            _downloadService = downloadService;
        }

        /// <summary>
        /// Callers cannot await this method. The image download means the notification may be
        /// posted after the caller has already moved on, and the catch below is the only place
        /// errors surface.
        /// </summary>
        public async void Show(IPlatformNotification notification)
        {
            try
            {
                _logger.Info($"Show {notification}");

                var context = Application.Context;

                // This id is the one passed to Notify and to every intent. A new id on each call
                // posts a separate notification rather than replacing an earlier one.
                var notificationId = _notificationIdGenerator.GenerateNotificationId();

                // CreateIntent returns null when the package name is null. In that case the
                // builder receives a null content intent.
                var pendingIntent = CreateIntent(context, Android.Net.Uri.Parse(notification.DefaultLink), notificationId, notification.NotificationGroup);
                // GetChannelId also registers the channel on first use, so the channel exists
                // before the notification is posted to it.
                var channelId = _notificationsDefaultChannelProvider.GetChannelId();

                var iconId = GetNotificationIconId();
                // Auto-cancel dismisses the notification when it is tapped. The priority set here
                // applies only before Android 8.0; from 8.0 on, the channel's High importance
                // governs instead.
                var builder = new NotificationCompat.Builder(context, channelId)
                    .SetAutoCancel(true)
                    .SetContentIntent(pendingIntent)
                    .SetContentTitle(notification.Title)
                    .SetContentText(notification.Body)
                    .SetVisibility(NotificationCompat.VisibilityPublic)
                    .SetSmallIcon(iconId)
                    .SetColor((int)Resource.Color.brand_secondary.ColorFromResourceId())
                    .SetPriority(NotificationCompat.PriorityMax)
                    .SetWhen(0);

                // An action is added only when its title has text. Its link is parsed into its own
                // intent with the same notification id and request code. The data URI is part of
                // intent matching, so the action's pending intent stays distinct from the content
                // intent as long as the links differ.
                if (notification.FirstActionTitle.HasChars())
                {
                    var firstActionPendingIntent = CreateIntent(context, Android.Net.Uri.Parse(notification.FirstActionLink), notificationId, notification.NotificationGroup);
                    builder.AddAction(iconId, notification.FirstActionTitle, firstActionPendingIntent);
                }

                if (notification.SecondActionTitle.HasChars())
                {
                    var secondActionPendingIntent = CreateIntent(context, Android.Net.Uri.Parse(notification.SecondActionLink), notificationId, notification.NotificationGroup);
                    builder.AddAction(iconId, notification.SecondActionTitle, secondActionPendingIntent);
                }

                if (notification.IsVibrationRequired)
                {
                    // The pattern waits 500 ms, then vibrates for 500 ms. From Android 8.0 on, the
                    // channel's vibration setting applies instead.
                    builder.SetVibrate(new[] { 500L, 500L });
                }

                if (notification.IsSoundRequired)
                {
                    // As with vibration, this per-notification sound only matters before channels
                    // exist.
                    builder.SetSound(Settings.System.DefaultNotificationUri);
                }

                // The bitmap is null when there is no URL, when the download returns no data, or
                // when the bytes cannot be decoded. It is disposed at the end of the try block,
                // after Notify.
                using var bitmap = await PrepareNotificationImage(notification);

                // The custom layouts draw their own title, subtitle and body, so the text is
                // written into the RemoteViews as well as into the builder.
                SetCustomImageNotificationStyle(builder, notification.Title, notification.Subtitle, notification.Body, bitmap);

                var systemNotification = builder.Build();

                NotificationManagerCompat.From(Application.Context).Notify(notificationId, systemNotification);
            }
            catch (Exception exception)
            {
                _logger.Info($"Warning: could not show a local notification {notification}.");
                _logger.Error(exception, "CTXM-4576", false);
            }
        }

        private static int GetNotificationIconId()
        {
            // The icon is looked up by resource name at runtime. The compiled resource id is used
            // only when Resources is null.
            return Application.Context.Resources?.GetIdentifier("ic_notification_white_24dp", "drawable", Application.Context.PackageName) ?? Resource.Drawable.ic_notification_white_24dp;
        }

        /// <summary>
        /// Returns null without downloading when ImageUrl is null, and null when the download
        /// yields no bytes. Otherwise the bytes are decoded with default options.
        /// </summary>
        private async Task<Bitmap?> PrepareNotificationImage(IPlatformNotification notification)
        {
            if (notification.ImageUrl == null)
            {
                return null;
            }

            // No cancellation is passed, so posting waits until the download finishes or fails.
            var data = await _downloadService.DownloadAsByteArrayAsync(notification.ImageUrl, "Push Notification Image", PublicCancellationToken.None);
            if (data == null)
            {
                return null;
            }

            using var options = new BitmapFactory.Options();
            return await BitmapFactory.DecodeByteArrayAsync(data, 0, data.Length, options);
        }

        /// <summary>
        /// DecoratedCustomViewStyle keeps the system header and the action buttons around the
        /// custom collapsed and expanded views.
        /// </summary>
        private static void SetCustomImageNotificationStyle(NotificationCompat.Builder builder, string title, string? subtitle, string body, Bitmap? bitmap)
        {
            var collapsedNotificationLayout = PrepareCollapsedNotificationLayout(title, subtitle, body, bitmap);
            var extendedNotificationLayout = PrepareExtendedNotificationLayout(title, subtitle, body, bitmap);
            builder.SetStyle(new NotificationCompat.DecoratedCustomViewStyle())
                .SetCustomContentView(collapsedNotificationLayout)
                .SetCustomBigContentView(extendedNotificationLayout);
        }

        /// <summary>
        /// Fills the collapsed layout. It mirrors the expanded one but uses that layout's own view
        /// ids.
        /// </summary>
        private static RemoteViews PrepareCollapsedNotificationLayout(string title, string? subtitle, string body, Bitmap? bitmap)
        {
            var collapsedLayout = new RemoteViews(Application.Context.PackageName, Resource.Layout.collapsed_notification_custom_image_view);

            collapsedLayout.SetTextViewText(Resource.Id.titleTextView, title);
            collapsedLayout.SetTextViewText(Resource.Id.bodyTextView, body);
            PrepareSubtitleTextView(collapsedLayout, Resource.Id.subtitleTextView, subtitle);
            PrepareImageView(collapsedLayout, Resource.Id.notification_view_image, bitmap);

            return collapsedLayout;
        }

        /// <summary>
        /// Fills the expanded layout, which uses the extended* view ids from its own layout
        /// resource.
        /// </summary>
        private static RemoteViews PrepareExtendedNotificationLayout(string title, string? subtitle, string body, Bitmap? bitmap)
        {
            var extendedLayout = new RemoteViews(Application.Context.PackageName, Resource.Layout.extended_notification_custom_image_view);

            extendedLayout.SetTextViewText(Resource.Id.extendedTitleTextView, title);
            extendedLayout.SetTextViewText(Resource.Id.extendedBodyTextView, body);
            PrepareSubtitleTextView(extendedLayout, Resource.Id.extendedSubtitleTextView, subtitle);
            PrepareImageView(extendedLayout, Resource.Id.extended_notification_view_image, bitmap);

            return extendedLayout;
        }

        /// <summary>
        /// Only null hides the subtitle. Gone removes the view from the layout, while an empty
        /// string leaves a visible empty view.
        /// </summary>
        private static void PrepareSubtitleTextView(RemoteViews notificationLayout, int textViewId, string? subtitle)
        {
            if (subtitle == null)
            {
                notificationLayout.SetViewVisibility(textViewId, Android.Views.ViewStates.Gone);
                return;
            }

            notificationLayout.SetTextViewText(textViewId, subtitle);
            notificationLayout.SetViewVisibility(textViewId, Android.Views.ViewStates.Visible);
        }

        /// <summary>
        /// With no bitmap the image view is set to Gone, so the text can use the space.
        /// </summary>
        private static void PrepareImageView(RemoteViews notificationLayout, int imageViewId, Bitmap? bitmap)
        {
            if (bitmap == null)
            {
                notificationLayout.SetViewVisibility(imageViewId, Android.Views.ViewStates.Gone);
                return;
            }

            notificationLayout.SetImageViewBitmap(imageViewId, bitmap);
            notificationLayout.SetViewVisibility(imageViewId, Android.Views.ViewStates.Visible);
        }

        /// <summary>
        /// Builds a PendingIntent that opens the app's launcher activity, with the given URI as its
        /// data. The notification id becomes the intent action and the notificationId extra, and
        /// the eventType argument, which receives the notification group, goes into the event_type
        /// extra.
        /// </summary>
        private static PendingIntent? CreateIntent(Context context, Android.Net.Uri uri, int notificationId, string eventType)
        {
            if (context.PackageName == null)
            {
                return null;
            }

            var launchIntent = Application.Context.PackageManager?
                .GetLaunchIntentForPackage(context.PackageName)?
                .SetData(uri)
                .SetAction(notificationId.ToString())
                .PutExtra("notificationId", notificationId)
                .PutExtra("event_type", eventType);

            // Every intent uses request code 0. Android tells pending intents apart by action and
            // data, not by extras, so the id in the action and the URI in the data keep them
            // distinct. OneShot lets each pending intent be sent only once.
            var pendingIntent = PendingIntent.GetActivity(context, requestCode: 0, launchIntent, PendingIntentFlags.OneShot.WithImmutableFlag());
            _logger.Info($"PendingIntent is NULL = {pendingIntent == null}");

            return pendingIntent;
        }
    }
}
