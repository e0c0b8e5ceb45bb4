using System.Text.RegularExpressions;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Validation;

[Export(typeof(IEmailValidator))]
public class EmailValidator : IEmailValidator
{
  /// <summary>
  /// Case-insensitive: letters of either case match, and the last domain label needs two or more
  /// letters.
  /// </summary>
  private static readonly Regex _emailRegex =
        new("^[a-z0-9,!#\\$%&'\\*\\+/=\\?\\^_`\\{\\|}~-]+(\\.[a-z0-9,!#\\$%&'\\*\\+/=\\?\\^_`\\{\\|}~-]+)*@[a-z0-9-]+(\\.[a-z0-9-]+)*\\.([a-z]{2,})$", RegexOptions.IgnoreCase);

  public string? TryToGetErrorMessage(string email)
  {
    // Null or empty input is rejected before the regex runs.
    return email.IsNullOrEmpty() || !_emailRegex.IsMatch(email) ? MobileStrings.PleaseEnterValidEmail : null;
  }
}
