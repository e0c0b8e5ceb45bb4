/*
 * Formats a blotter size as a quantity string for display.
 */
using System;
using Core.Container;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.Blotter
{
    public interface IBlotterSizeFormatter
    {
        string FormatAsQuantityString(IBlotterSize blotterSize);
    }
}
