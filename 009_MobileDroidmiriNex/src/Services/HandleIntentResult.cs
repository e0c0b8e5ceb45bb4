using System.Collections.Generic;

namespace Mobile.Droid.miriNex.Services;

/// <summary>
/// What an intent that starts or reaches the main activity asks for: the launch URI (empty for a
/// plain start, null when the intent is not a launch) and the parameters read from it.
/// </summary>
public sealed record HandleIntentResult(string LaunchUri, IReadOnlyDictionary<string, string> Parameters);
