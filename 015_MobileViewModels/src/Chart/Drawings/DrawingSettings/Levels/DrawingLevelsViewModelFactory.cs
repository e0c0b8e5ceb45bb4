/*
 * Turns a drawing into the flat list of rows shown on the levels page. Drawings that expose one
 * set of levels get one row for each level. A Fibonacci fan gets its price levels and its time
 * levels, each set led by a group header row. Any other drawing gets an empty list. Rows come from
 * the two injected delegates, so the container decides how each row is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.FibonacciFan;
using Mobile.Domain.Drawings.Levels;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;

[Export(InstanceKind.Instance, typeof(IDrawingLevelsViewModelFactory))]
public class DrawingLevelsViewModelFactory : IDrawingLevelsViewModelFactory
{
    private readonly Func<string, IDrawingLevelGroupViewModel> _drawingLevelGroupViewModelFactory;
    private readonly Func<IDrawingLevel, IExtendedDrawingLevelViewModel> _extendedDrawingLevelViewModelFactory;

    public DrawingLevelsViewModelFactory(
        Func<string, IDrawingLevelGroupViewModel> drawingLevelGroupViewModelFactory,
        Func<IDrawingLevel, IExtendedDrawingLevelViewModel> extendedDrawingLevelViewModelFactory)
    {
        _drawingLevelGroupViewModelFactory = drawingLevelGroupViewModelFactory;
        _extendedDrawingLevelViewModelFactory = extendedDrawingLevelViewModelFactory;
    }

    public IEnumerable<IDrawingLevelViewModel> CreateLevels(IMainThreadDrawing drawing)
    {
        // The cases are tried in order, so a drawing that is both a drawing with levels and a
        // Fibonacci fan takes the first branch.
        return drawing switch
               {
                   IDrawingWithLevels drawingWithLevels => CreateLevelsForDrawingWithLevels(drawingWithLevels),
                   IMainThreadFibonacciFan fibonacciFan => CreateLevelsForFibonacciFan(fibonacciFan),
                   _ => Array.Empty<IDrawingLevelViewModel>()
               };
    }

    private IEnumerable<IExtendedDrawingLevelViewModel> CreateLevelsForDrawingWithLevels(IDrawingWithLevels drawingWithLevels)
    {
        // Rows are created once, so every enumeration of the result yields the same rows.
        return drawingWithLevels.Levels.Select(level => _extendedDrawingLevelViewModelFactory.Invoke(level)).ToList();
    }

    private IEnumerable<IDrawingLevelViewModel> CreateLevelsForFibonacciFan(IMainThreadFibonacciFan fibonacciFan)
    {
        var priceLevels = fibonacciFan.PriceLevels;
        var timeLevels = fibonacciFan.TimeLevels;

        // Headers and level rows go into one list, in display order.
        var result = new List<IDrawingLevelViewModel>();

        // An empty set adds no header. For example, a fan with 3 price levels and no time levels
        // gives 4 rows: the price header plus 3 levels. With 2 time levels as well it gives 7.
        if (priceLevels.IsNotEmpty())
        {
            result.Add(_drawingLevelGroupViewModelFactory.Invoke(MobileStrings.PriceLevels));
            result.AddRange(priceLevels.Select(level => _extendedDrawingLevelViewModelFactory.Invoke(level)));
        }

        if (timeLevels.IsNotEmpty())
        {
            result.Add(_drawingLevelGroupViewModelFactory.Invoke(MobileStrings.TimeLevels));
            result.AddRange(timeLevels.Select(level => _extendedDrawingLevelViewModelFactory.Invoke(level)));
        }

        return result;
    }
}
