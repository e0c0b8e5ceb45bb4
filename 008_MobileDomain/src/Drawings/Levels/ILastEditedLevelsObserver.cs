using System;

namespace Mobile.Domain.Drawings.Levels;

/// <summary>
/// Watches the drawings' levels and stores each edit as the last-edited levels of that drawing type.
/// </summary>
public interface ILastEditedLevelsObserver : IDisposable
{
}
