namespace Mobile.Domain.Localization;

/// <summary>
/// Simple model that holds language name and language code.
/// </summary>
public interface ILanguage
{
    string TwoLetterCode { get; }
    string CultureName { get; }
    string DisplayName { get; }
    /// <summary>
    /// Set for right-to-left languages, which need a mirrored layout.
    /// </summary>
    bool RightToLeft { get; }
}
