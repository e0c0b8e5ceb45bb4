/*
 * Declares indicator metadata: name and short name, parameters and lines, CLR type and type GUID,
 * an optional scale precision, and overlay and percentage flags.
 */
using System;
using System.Collections.Generic;
using Mobile.AlgoModel.Metadata;

namespace Mobile.AlgoModel.Metadata;

public interface IIndicatorMetadata
{
    string Name { get; }
    IEnumerable<ParameterMetadata> Parameters { get; }
    Type Type { get; }
    Guid TypeGuid { get; }
    IEnumerable<LineMetadata> Lines { get; }
    int? ScalePrecision { get; }
    bool IsOverlay { get; }
    string ShortName { get; }
    bool IsPercentage { get; }
}
