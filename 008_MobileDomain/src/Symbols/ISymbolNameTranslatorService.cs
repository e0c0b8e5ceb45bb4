/*
 * Translates a symbol name; allowTranslationToSign defaults to true unless callers pass false.
 */
namespace Mobile.Domain.Symbols
{
    public interface ISymbolNameTranslatorService
    {
        string Translate(string name, bool allowTranslationToSign = true);
    }
}
