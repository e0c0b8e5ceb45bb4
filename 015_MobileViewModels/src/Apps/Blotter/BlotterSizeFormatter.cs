/*
 * Turns a blotter size into display text. A contract-for-difference size becomes its volume, a
 * non-breaking space and its translated measurement units. A spread-betting size becomes its stake
 * and a lower-cased stakes label. Any other size type throws InvalidOperationException.
 */
using System;
using Core.Container;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.Blotter
{
    [Export(typeof(IBlotterSizeFormatter))]
    public class BlotterSizeFormatter : IBlotterSizeFormatter
    {
        public string FormatAsQuantityString(IBlotterSize blotterSize)
        {
            if (blotterSize is ContractForDifferenceBlotterSize cfdBlotterSize)
            {
                // The non-breaking space keeps the volume and its unit on one line when the text
                // wraps.
                return
                    $"{cfdBlotterSize.Volume}{"\u00A0"}"
                        + $"{SymbolNameTranslator.Translate(cfdBlotterSize.MeasurementUnits, true)}";
            }

            if (blotterSize is SpreadBettingBlotterSize spreadBettingSize)
            {
                return
                    $"{spreadBettingSize.Stake} {MobileStrings.Stakes.ToLower()}";
            }

            throw new InvalidOperationException("This line should be unachievable");
        }
    }
}
