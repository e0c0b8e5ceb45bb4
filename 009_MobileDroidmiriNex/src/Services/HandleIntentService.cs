using System;
using System.Collections.Generic;
using Android.Content;
using Mobile.Droid.miriNex.Infrastructure.DeepLinks;
using Mobile.Infrastructure.DeepLinks;

namespace Mobile.Droid.miriNex.Services;

/// <summary>
/// Reads the launch URI from the intents the main activity receives: a deep link (data URI or the
/// Branch launch URL) is the URI itself, any other launch with parameters is a plain start (an empty URI), and the
/// launcher's intent, which carries nothing, gives no URI. Intents
/// that share something with the app (ACTION_SEND) are read by HandleIntentActionSend.
/// </summary>
public static class HandleIntentService
{
    // A link of its own, else that of a tapped push's data (a chat message's in its deep link info).
    private static readonly INotificationDeepLinkExtractor NotificationDeepLinkExtractor = new NotificationDeepLinkExtractor();

    private static readonly IReadOnlyDictionary<string, string> NoParameters = new Dictionary<string, string>();

    public static HandleIntentResult HandleIntent(Intent intent)
    {
        if (intent is null || IsSendAction(intent))
        {
            return new HandleIntentResult(null, NoParameters);
        }

        var parameters = IntentParameterTranslator.Translate(intent);
        // An intent that carries nothing (the launcher's) asks for no start of its own: the application's initializer
        // starts the app; one with parameters but no deep link starts it plainly.
        var launchUri = NotificationDeepLinkExtractor.Extract(parameters) ?? (parameters.Count > 0 ? string.Empty : null);

        return new HandleIntentResult(launchUri, new Dictionary<string, string>(parameters));
    }

    /// <summary>
    /// For a shared text that is an absolute URI, that URI; for anything else shared, a plain
    /// start; null when the intent shares nothing.
    /// </summary>
    public static string HandleIntentActionSend(Intent intent)
    {
        if (intent is null || !IsSendAction(intent))
        {
            return null;
        }

        var text = intent.GetStringExtra(Intent.ExtraText)?.Trim();

        return !string.IsNullOrEmpty(text) && Uri.TryCreate(text, UriKind.Absolute, out _) ? text : string.Empty;
    }

    private static bool IsSendAction(Intent intent) =>
        intent.Action is Intent.ActionSend or Intent.ActionSendMultiple;
}
