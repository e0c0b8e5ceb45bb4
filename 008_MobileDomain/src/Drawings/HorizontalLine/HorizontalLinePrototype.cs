/*
 * Prototype of a horizontal line that keeps its price in a plain field rather than a JSON model.
 * It starts with no price and with the default line settings it is given.
 */
using System;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Drawings.Levels;
using Core.Tools.Extensions;
using Core.Tools.System;

namespace Mobile.Domain.Drawings.HorizontalLine;

public sealed class HorizontalLinePrototype : MainThreadDrawingWithLinesPrototypeBase, IHorizontalLine
{
    private double? _price;

    public HorizontalLinePrototype(string symbolName, string instanceId, MagnetType magnetType, Argb defaultArgb,
        int defaultLineWidth, int defaultLineDash, int defaultOpacity)
        : base(symbolName, instanceId, magnetType, defaultArgb, defaultLineWidth, defaultLineDash, defaultOpacity)
    {
    }

    public override DrawingType DrawingType => DrawingType.HorizontalLine;

    public double? Price {
        get => _price;
        set {
            // Equal values return early, including setting null when the price is already null, so
            // PriceChanged fires only on a real change.
            if (_price == value)
            {
                return;
            }

            _price = value;
            PriceChanged.Raise();
        }
    }

    public event Action? PriceChanged;
}
