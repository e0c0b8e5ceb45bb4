/*
 * Keeps only drawings whose symbol name equals the name the delegate returns at check time, so the
 * filter follows symbol changes without being rebuilt.
 */
using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.ViewModels.Chart.Drawings;

public class DrawingFilter : IRepositoryItemsFilter<IMainThreadDrawing>
{
    private readonly Func<string> _getSymbolName;

    public DrawingFilter(Func<string> getSymbolName)
    {
        _getSymbolName = getSymbolName;
    }

    public bool MatchesTheFilter(IMainThreadDrawing drawing)
    {
        var symbolName = _getSymbolName();

        // String equality here is ordinal and case-sensitive, and a null name matches only another
        // null.
        return drawing.SymbolName == symbolName;
    }

    public event Action? Changed;
}
