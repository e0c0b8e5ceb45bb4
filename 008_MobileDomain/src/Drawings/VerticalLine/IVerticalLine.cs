using System;

namespace Mobile.Domain.Drawings.VerticalLine;

/// <summary>
/// Main thread vertical line
/// </summary>
public interface IVerticalLine : IMainThreadDrawingWithLines
{
    /// <summary>
    /// DateTime in driver's time
    /// </summary>
    DateTime? DateTime { get; set; }
}
