/*
 * Contract for creating the level view models of a main-thread drawing; every result is an
 * IDrawingLevelViewModel, so different kinds of level entry can share one sequence.
 */
using Mobile.Domain.Drawings.FibonacciFan;
using Mobile.Domain.Drawings.Levels;
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Drawings;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;

public interface IDrawingLevelsViewModelFactory
{
    IEnumerable<IDrawingLevelViewModel> CreateLevels(IMainThreadDrawing drawing);
}
