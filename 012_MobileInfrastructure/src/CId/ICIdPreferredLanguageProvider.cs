namespace Mobile.Infrastructure.CId
{
    /// <summary>
    /// The two-letter code of the language that cTrader ID pages are opened in.
    /// </summary>
    public interface ICIdPreferredLanguageProvider
    {
        string PreferredLanguage { get; }
    }
}
