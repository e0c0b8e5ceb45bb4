/*
 * Turns a symbol or currency code into display text. The code becomes a currency sign when
 * allowed, otherwise a localized resource string, otherwise the code itself.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Core.Tools.Extensions;
using Mobile.LocalizedStrings.Symbols;

namespace Mobile.Domain.Symbols
{
    public static class SymbolNameTranslator
    {
        /// <summary>
        /// Keys use the default ordinal comparer, so "usd" gets no sign.
        /// </summary>
        private static readonly Dictionary<string, string> _specialSymbols = new Dictionary<string, string>
        {
            { "EUR", "€" },
            { "USD", "$" },
            { "GBP", "£" },
            { "JPY", "¥" }
        };

        [return: NotNullIfNotNull("name")]
        public static string? Translate(string? name, bool allowTranslationToSign = true)
        {
            // Null or empty input comes back unchanged, which is what the NotNullIfNotNull
            // contract promises.
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            string? specialSymbol = null;
            if (allowTranslationToSign)
            {
                specialSymbol = _specialSymbols.GetItemOrDefault(name);
            }
            // Lookup order: sign, then resource in SymbolsTranslations.Culture, then the input.
            // For example, "USD" with allowTranslationToSign false skips "$" and tries the
            // resource.
            return specialSymbol ?? SymbolsTranslations.ResourceManager.GetString(name, SymbolsTranslations.Culture) ?? name;
        }
    }
}
