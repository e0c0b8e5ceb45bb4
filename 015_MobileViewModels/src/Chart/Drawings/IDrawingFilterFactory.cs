/*
 * Builds a repository filter for main-thread drawings from a delegate that supplies the symbol
 * name.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Repositories.Collections.Filtering;
using System;

namespace Mobile.ViewModels.Chart.Drawings;

public interface IDrawingFilterFactory
{
    IRepositoryItemsFilter<IMainThreadDrawing> Create(Func<string> getSymbolName);
}
