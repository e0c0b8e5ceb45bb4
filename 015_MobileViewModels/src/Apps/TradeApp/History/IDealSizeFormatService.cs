/*
 * Formats a size for a symbol three ways: whole, the number only, or the unit only; the map card
 * shows the last two side by side.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.AssetClass;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.History
{
    public interface IDealSizeFormatService
    {
        string FormatSize(Size size, ISymbol symbol);
        string FormatSizeWithoutUnit(Size size, ISymbol symbol);
        string FormatSizeUnit(Size size, ISymbol symbol);
    }
}
