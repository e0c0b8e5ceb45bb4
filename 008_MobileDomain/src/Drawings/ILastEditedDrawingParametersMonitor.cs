using System;

namespace Mobile.Domain.Drawings;

/// <summary>
/// Watches the drawings' settings and stores each edit as the last-edited style of that drawing type.
/// </summary>
public interface ILastEditedDrawingParametersMonitor : IDisposable
{
}
