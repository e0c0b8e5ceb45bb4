/*
 * Declares the source-generated regexes used to classify message types.
 */
using System.Text.RegularExpressions;

namespace Mobile.Infrastructure.WebView.Route;

public partial class WebViewRouteRegex
{
  private const RegexOptions RegexOption = RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant;
  /// <summary>
  /// A match running longer than this throws RegexMatchTimeoutException, which the parser treats as
  /// no match.
  /// </summary>
  private const int MatchTimeoutMilliseconds = 1000;

  /// <summary>
  /// (?&lt;!\S) requires the start of the text or whitespace before the word, so "Automate/x" and
  /// "go Automate/x" match but "XAutomate/" does not.
  /// </summary>
  [GeneratedRegex(@"(?<!\S)Automate\/", RegexOption, MatchTimeoutMilliseconds)]
  public static partial Regex Algo();
  
  [GeneratedRegex(@"(?<!\S)Invite\/", RegexOption, MatchTimeoutMilliseconds)]
  public static partial Regex Invite();
  
  /// <summary>
  /// Anchored at the start, so "MobileWebX" matches but "x MobileWeb" does not.
  /// </summary>
  [GeneratedRegex(@"^MobileWeb", RegexOption, MatchTimeoutMilliseconds)]
  public static partial Regex MobileWeb();
  
  [GeneratedRegex(@"(?<!\S)Plugin\/", RegexOption, MatchTimeoutMilliseconds)]
  public static partial Regex Plugin();
}
