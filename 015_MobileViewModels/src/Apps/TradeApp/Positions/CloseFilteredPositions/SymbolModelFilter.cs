/*
 * Matches symbols whose name contains the Text setting, ignoring case; assigning a different Text
 * raises Changed so that listeners can re-filter.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;

[Export(ofTypes: typeof(ISymbolModelFilter))]
public class SymbolModelFilter : ISymbolModelFilter
{
    private string? _text;

    #region IRepositoryItemsFilter implementation

    public bool MatchesTheFilter(ISymbol item)
    {
        // The name and the text go through the same ToLower and RemoveSlashes steps, so both are
        // compared in the same form.
        var symbolName = item.Name.ToLower().RemoveSlashes();
        var text = _text?.ToLower().RemoveSlashes();

        // Null or empty text matches every symbol.
        return string.IsNullOrEmpty(text) || symbolName.Contains(text);
    }

    #endregion

    #region ISymbolModelFilter implementation

    public string? Text
    {
        get => _text;
        set
        {
            if (_text == value)
            {
                return;
            }

            _text = value;
            Changed.Raise();
        }
    }

    public event Action? Changed;

    #endregion
}
