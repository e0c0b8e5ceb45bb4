/*
 * Declares one line's style: its metadata, ARGB colour, and dash and width as integers.
 */
using Mobile.AlgoModel.Metadata;
using Core.Tools.System;

namespace Mobile.AlgoModel.Indicators.LineStyles;

public interface IIndicatorLineStyle
{
    LineMetadata Metadata { get; }

    Argb Argb { get; }

    int LineDash { get; }

    int LineWidth { get; }
}
